/////////////////////////////////////////////////////////////////////
// ---------------<GMLanIdentifier.cs>---------------------------  //
/////////////////////////////////////////////////////////////////////
//
// Static utility class for GMLan identifier bitset decomposition
//
//
/////////////////////////////////////////////////////////////////////
namespace Vector.CANalyzer.CAN
{
   /// <summary>
   /// Class that handles GMLan identifiers
   /// </summary>
   /// <remarks>
   /// The 29 bit XTD CAN-ID of GMLan specifies:
   /// 
   /// (1) 8 Bit address of the sending ECU (0..7)
   /// (2) 5 reserved Bits (8..12)
   /// (3) 13 Bit parameter ID (13..25)
   /// (4) 3 Bit priority (26..28)
   /// </remarks>   
   public class GMLanIdentifier
   {
      #region Static utilities

      /// <summary>
      /// Number of bits of the source address
      /// </summary>
      private static readonly int kGMLAN_SOURCEBITS = 8;

      /// <summary>
      /// The reserved bits have no getter or setter. SetSource and SetPriority leave them and bit
      /// 31 unchanged.
      /// </summary>
      private static readonly int kGMLAN_RESERVED = 5;

      private static readonly int kGMLAN_PIDBITS = 13;

      private static readonly int kGMLAN_PRIOBITS = 3;

      private static readonly int kGMLAN_SOURCEBITS_OFFSET = 0;
      /// <summary>
      /// Offsets follow from the widths: source at 0, reserved at 8, PID at 13, priority at 26.
      /// Example: 0x0C482010 splits into priority 3, PID 0x241 and source 0x10.
      /// </summary>
      private static readonly int kGMLAN_RESERVED_OFFSET = kGMLAN_SOURCEBITS_OFFSET + kGMLAN_SOURCEBITS;
      private static readonly int kGMLAN_PIDBITS_OFFSET = kGMLAN_RESERVED_OFFSET + kGMLAN_RESERVED;
      private static readonly int kGMLAN_PRIOBITS_OFFSET = kGMLAN_PIDBITS_OFFSET + kGMLAN_PIDBITS;

      /// <summary>
      /// Returns the PID from the given CANID/GMLanID
      /// </summary>
      /// <param name="id">Given CANID / GMLan ID</param>
      /// <returns>PID</returns>
      public static uint GetPIDFromId(uint id)
      {
         // The shift of a uint is logical, so the value fits in int. The 13-bit mask drops the
         // priority bits and the bit 31 extended marker.
         int val = (int)(id >> kGMLAN_PIDBITS_OFFSET) ;
         int mask = ((1 << kGMLAN_PIDBITS) - 1);

         return (uint)(val & mask);
      }

      /// <summary>
      /// Returns the priority of the given CANID/GMLanID
      /// </summary>
      /// <param name="id">Given CANID / GMLan ID</param>
      /// <returns>Message priority</returns>
      public static uint GetPriorityFromId(uint id)
      {
         // After the shift by 26, the extended marker sits at bit 5. The 3-bit mask removes it, so
         // 0x8C000000 gives priority 3.
         int val = (int)(id >> kGMLAN_PRIOBITS_OFFSET);
         int mask = ((1 << kGMLAN_PRIOBITS) - 1);

         return (uint)(val & mask);
      }

      /// <summary>
      /// Returns the source (sender) of the given CANID/GMLanID
      /// </summary>
      /// <param name="id">Given CANID / GMLan ID</param>
      /// <returns>Source field</returns>
      public static uint GetSourceFromId(uint id)
      {
         int mask = ((1 << kGMLAN_SOURCEBITS) - 1);

         return (uint)(id & mask);
      }

      /// <summary>
      /// Returns the max valid source
      /// </summary>
      /// <returns>max possible source</returns>
      public static uint GetMaxSource()
      {
         return (1U << kGMLAN_SOURCEBITS) - 1;
      }

      /// <summary>
      /// Returns the maximum allowed priority
      /// </summary>
      /// <returns>Max possible priority</returns>
      public static uint GetMaxPrio()
      {
         return (1U << kGMLAN_PRIOBITS) - 1;
      }

      /// <summary>
      /// Gets the maximum possible PID
      /// </summary>
      /// <returns>Max PID</returns>
      public static uint GetMaxParmID()
      {
         return (1U << kGMLAN_PIDBITS) - 1;
      }

      /// <summary>
      /// Decides upon the given source value, whether this is a valid GMLan source address
      /// </summary>
      /// <param name="source">GMLan source address</param>
      /// <returns>true if the given source address is valid, false otherwise</returns>
      public static bool IsValidSource(uint source)
      {
         // Accepts 0 to 255; for the priority check below, 0 to 7.
         return (source < (1 << kGMLAN_SOURCEBITS));
      }

      /// <summary>
      /// Decides upon the given priority value, whether this is a valid GMLan priority
      /// </summary>
      /// <param name="prio">Given priority</param>
      /// <returns>true if the given priority is valid, false otherwise</returns>
      public static bool IsValidPriority(uint prio)
      {
         return (prio < (1 << kGMLAN_PRIOBITS));
      }     

      /// <summary>
      /// Sets the source of the ID according to the given source value
      /// </summary>
      /// <param name="id">Message ID</param>
      /// <param name="value">Source</param>
      public static void SetSource(ref uint id, uint value)
      {
         uint mask = (1U << kGMLAN_SOURCEBITS) - 1;
        
         // Oversized values are truncated instead of rejected, e.g. 0x1FF is stored as 0xFF. All
         // other bits of id are kept.
         value &= mask;

         id = id & ~( mask << kGMLAN_SOURCEBITS_OFFSET);
         id = id | (value << kGMLAN_SOURCEBITS_OFFSET);

      }

      /// <summary>
      /// Sets the priority of the ID according to the given priority
      /// </summary>
      /// <param name="id">Message ID</param>
      /// <param name="value">Message priority</param>
      public static void SetPriority(ref uint id, uint value)
      {
         uint mask = (1U << kGMLAN_PRIOBITS) - 1;

         // Truncated to 3 bits, so 9 becomes 1. Callers needing a check use IsValidPriority first.
         value &= mask;

         id = id & ~(mask << kGMLAN_PRIOBITS_OFFSET);
         id = id | (value << kGMLAN_PRIOBITS_OFFSET);
      }

      #endregion
   }
}
