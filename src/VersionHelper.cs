using System;
using Vector.CANalyzer.Serialization;
namespace Vector.CANalyzer.CAN
{
   /// <summary>
   /// Class for serialization version handling
   /// </summary>
   public class VersionHelper
   {
      #region Public Utilities

      /// <summary>
      /// Checks for   <seealso cref="Vector.CANalyzer.Serialization.Versionable"/> attribute of the specified type.
      /// </summary>
      /// <param name="type">Type to ckeck</param>
      /// <param name="version">Retrieved version (<seealso cref="System.Version"/>)</param>
      /// <returns>true if the specified type has versionable attribute - in this case 
      /// the version is set to the retrieved value.</returns>
      public static bool CheckForVersionableComponent(Type type, out Version version)
      {
         // Inherit is false, so a Versionable attribute on a base class is ignored. Only the first
         // attribute found is used.
         object[] versionAttributes =
            type.GetCustomAttributes(typeof(Versionable), false);

         if (versionAttributes.Length > 0)
         {
            Versionable vAttr = versionAttributes[0] as Versionable;
            if (vAttr != null)
            {
               version = new Version(vAttr.Major, vAttr.Minor, vAttr.Patch);
               return true;
            }
            else
            {
               // On every false return, version is 0.0.0, never null.
               version = new Version(0, 0, 0);
               return false;
            }
         }
         else
         {
            version = new Version(0, 0, 0);
            return false;
         }
      }

      #endregion
   }
}
