using System;

/////////////////////////////////////////////////////////////////////
// ------------------<Versionable.cs>---------------------------  //
/////////////////////////////////////////////////////////////////////
//
// Serialization version types
//  - Versionable attribute that carries a class's stored layout version
//  - SerializationVersion, the legacy form of the stored version key
//
/////////////////////////////////////////////////////////////////////
namespace Vector.CANalyzer.Serialization
{
   /// <summary>
   /// Marks a class with the version of the layout its serialization writes
   /// </summary>
   [AttributeUsage(AttributeTargets.Class)]
   public sealed class Versionable : Attribute
   {
      private readonly int mMajor;
      private readonly int mMinor;
      private readonly int mPatch;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="major">major version</param>
      /// <param name="minor">minor version</param>
      /// <param name="patch">patch version</param>
      public Versionable(int major, int minor, int patch)
      {
         this.mMajor = major;
         this.mMinor = minor;
         this.mPatch = patch;
      }

      /// <summary>
      /// Gets the major version
      /// </summary>
      public int Major
      {
         get { return this.mMajor; }
      }

      /// <summary>
      /// Gets the minor version
      /// </summary>
      public int Minor
      {
         get { return this.mMinor; }
      }

      /// <summary>
      /// Gets the patch version
      /// </summary>
      public int Patch
      {
         get { return this.mPatch; }
      }
   }

   /// <summary>
   /// Legacy serialization version, stored under the version key by older layouts
   /// </summary>
   [Serializable]
   public class SerializationVersion
   {
      private int mMajor;
      private int mMinor;
      private int mPatch;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="major">major version</param>
      /// <param name="minor">minor version</param>
      /// <param name="patch">patch version</param>
      public SerializationVersion(int major, int minor, int patch)
      {
         this.mMajor = major;
         this.mMinor = minor;
         this.mPatch = patch;
      }

      /// <summary>
      /// Creates a serialization version
      /// </summary>
      /// <param name="major">major version</param>
      /// <param name="minor">minor version</param>
      /// <param name="patch">patch version</param>
      /// <returns>the new version</returns>
      public static SerializationVersion MakeVersion(int major, int minor, int patch)
      {
         return new SerializationVersion(major, minor, patch);
      }
   }
}
