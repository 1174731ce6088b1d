/////////////////////////////////////////////////////////////////////
// ------------------------<CANId.cs>---------------------------  //
/////////////////////////////////////////////////////////////////////
//
// Implementation of static helper class
//  - definition of CAN IDs
//  - max boundaries etc.
//
//
/////////////////////////////////////////////////////////////////////
namespace Vector.CANalyzer.CAN
{
   /// <summary>
   /// Helper class for CAN ID calculations
   /// </summary>
   public class CANId
   {
      /// <summary>
      /// Gets max standard ID
      /// </summary>
      public static uint IdMax
      {
         get
         {
            return 0x000007FF;
         }
      }

      /// <summary>
      /// Gets max extended ID
      /// </summary>
      public static uint IdXtdMax
      {
         get
         {
            return 0x1FFFFFFF;
         }
      }

      /// <summary>
      /// Decides from ID whether it is a XTD (extended) or STD (standard) frame
      /// </summary>
      /// <param name="id">CAN frame ID</param>
      /// <returns>true if the given ID is in XTD (extended) format, false otherwise</returns>
      public static bool IsXtd(uint id)
      {
         // Bit 31 is the extended-format marker and lies outside the 29-bit identifier range
         // (IdXtdMax 0x1FFFFFFF).
         if ((id & 0x80000000) != 0L)
         {
            return true;
         }

         return false;
      }

      /// <summary>
      /// Converts the given value to an extended ID
      /// </summary>
      /// <param name="id">ID to convert</param>
      /// <returns>XTD the extended ID</returns>
      public static uint Id2Xtd(uint id)
      {
         // Sets only the marker bit; the identifier bits are left as given, e.g. 0x123 becomes
         // 0x80000123.
         return (id | 0x80000000);
      }

      /// <summary>
      /// Converts teh given extended value to a standard ID
      /// </summary>
      /// <param name="xtd">extended ID</param>
      /// <returns>standard ID</returns>
      public static uint Xtd2Id(uint xtd)
      {
         // Clears bit 31 only, e.g. 0x80000123 becomes 0x123. Values above IdMax are not reduced.
         return (xtd & 0x7FFFFFFF);
      }
   }
}
