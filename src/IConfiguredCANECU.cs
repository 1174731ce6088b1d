/*
 * Declares a configured CAN ECU event whose implementers must also support .NET serialization and
 * disposal.
 */
namespace Vector.CANalyzer.CAN
{
   using System;
   using System.Runtime.Serialization;
   using System.Diagnostics.CodeAnalysis;

   public interface IConfiguredCANECU : IConfiguredEvent, ISerializable, IDisposable
   {
      uint ChannelNumber {get; set; }
      uint DataFieldFlags {get; set; }
      uint DirFlags {get; set; }
      uint Message {get; set; }
      uint Diagnostics {get; set; }
      /// <summary>
      /// The interface offers no setter for the database name or the name.
      /// </summary>
      string DatabaseName { get; }
      string Name { get; }

      bool HasDBConnection { get; }
      void ResetDataField();

   }
}
