using System;
using System.Collections.ObjectModel;
using Vector.CANalyzer.Serialization;


/////////////////////////////////////////////////////////////////////
// ------------------<ICANFrame.cs>-----------------------------  //
/////////////////////////////////////////////////////////////////////
//
// Interface declarations for the CAN related events
//   ICANFrame - internally used data structure
//
//
/////////////////////////////////////////////////////////////////////
namespace Vector.CANalyzer.CAN
{
   /// <summary>
   /// Interface for a runtime CAN frame event in an XIL environment
   /// </summary>
   public interface ICANFrame : ICANBusEvent
   {
      /// <summary>
      /// Cyclic redundancy check for CAN frame
      /// </summary>
      uint CRC { get; }

      /// <summary>
      /// Positions of inserted stuff bits in CAN frame
      /// </summary>
      /// <remarks>
      /// BitPositions are relative to start of frame
      /// </remarks>
      ReadOnlyCollection<byte> StuffBitPositions { get; }

      /// <summary>
      /// Data length code for CAN frame
      /// </summary>
      byte DLC { get; }

      /// <summary>
      /// Identification for CAN frame
      /// </summary>
      uint ID { get; }

      /// <summary>
      /// Flagged whether this frame is a remote frame in the communication
      /// </summary>
      bool IsRemoteFrame { get; }

      /// <summary>
      /// Flagged whether this frame is received by ECU
      /// </summary>
      bool IsRxFrame { get; }

      /// <summary>
      /// Flagged whether this frame is of SRR format
      /// </summary>
      /// <remarks>
      /// Extended frames only
      /// </remarks>
      bool IsSRR { get; set; }

      /// <summary>
      /// Flagged whether control 0 is recessive 
      /// </summary>
      bool IsR1 { get; set; }

      /// <summary>
      /// Flagged whether control 0 is recessive 
      /// </summary>
      bool IsR0 { get; set; }

      /// <summary>
      /// Sample point in percent of bit rate
      /// </summary>
      long SamplePoint { get; set; }

      /// <summary>
      /// Synchronization jump width in sample points 
      /// </summary>
      byte SyncJumpWidth{ get; set; }

      /// <summary>
      /// Bit time logic cycles 
      /// </summary>
      byte BTLCycles { get; set; }

      /// <summary>
      /// Data bytes of the CAN frame
      /// </summary>
      ReadOnlyCollection<byte> DataBytes { get; }
   }

   /// <summary>
   /// Interface for a im-/exported runtime event
   /// </summary>
   public interface ICANFrameFD : ICANFDBusEvent
   {
      /// <summary>
      /// Value of EDL flag 
      /// </summary>
      bool IsEDL { get; set; }

      /// <summary>
      /// Value of BRS flag 
      /// </summary>
      bool IsBRS { get; set; }     

      /// <summary>
      /// Value of ESI flag 
      /// </summary>
      bool IsESI { get; set; }

      /// <summary>
      /// Value of SRR flag 
      /// </summary>
      bool IsSRR { get; set; }

      /// <summary>
      /// Value of Res flag 
      /// </summary>
      bool IsR1 { get; set; }

      /// <summary>
      /// Value of RES flag
      /// </summary>
      bool IsR0 { get; set; }

      /// <summary>
      /// Property to get and set the calculated baudrate of payload
      /// </summary>
      double BaudratePayload { get; set; }

      /// <summary>
      /// Sampling Point in Data phase Fast Baudrate
      /// </summary>
      uint SamplingPointDataPhase { get; set; }

      /// <summary>
      /// Sampling Point in Arbitration phase Normal Baudrate
      /// </summary>
      uint SamplingPointArbitration { get; set; }

      /// <summary>
      /// Synchronization jump width in Arbitration Phase
      /// </summary>
      byte SyncJumpWidthArb { get; set; }

      /// <summary>
      /// Synchronization jump width in Data Phase
      /// </summary>
      byte SyncJumpWidthData { get; set; }

	  /// <summary>
	  /// Bit time logic cycles in Arbitration Phase
	  /// </summary>
	  byte BTLCyclesArb { get; set; }

	  /// <summary>
	  /// Bit time logic cycles in Data Phase
	  /// </summary>
	  byte BTLCyclesDbr { get; set; }


      /// <summary>
      /// Cyclic redundacy check of the frame
      /// </summary>
      uint CRC { get; }

      /// <summary>
      /// Positions of inserted stuff bits in CAN frame
      /// </summary>
      /// <remarks>
      /// BitPositions are relative to start of frame
      /// </remarks>
      ReadOnlyCollection<byte> StuffBitPositions { get; }

      /// <summary>
      /// Data Length Code
      /// </summary>
      byte DLC { get; }

      /// <summary>
      /// CAN identifier of the frame
      /// </summary>
      uint ID { get; }

      /// <summary>
      /// Value of RXFrame flag 
      /// </summary>
      bool IsRxFrame { get; }

      /// <summary>
      /// A collection of data bytes as contained by the CAN FD
      /// </summary>
      ReadOnlyCollection<byte> DataBytes { get; }

      /// <summary>
      /// Defines the stuffbits inserted in the data phase
      /// </summary>
      byte StuffCount { get; set; }

      /// <summary>
      /// Parity bit
      /// </summary>
      /// <remarks>
      /// even parity of stuff count field
      /// </remarks>
      byte ParityBit { get; set; }

      /// <summary>
      /// Format for the CRC field
      /// </summary>
      /// <remarks>
      /// ISO: 17 bit CRC
      /// nonISO: 21 bit CRC
      /// </remarks>
      bool IsISOFormat { get; set; }
   }



   /// <summary>
   /// Interface for a runtime event in an XIL environment, related to the CAN bus and providing bus specific data
   /// </summary>
   public interface ICANBusEvent : IBusEvent
   {
      /// <summary>
      /// Number of data bits to be expected for this CAN frame
      /// </summary>
      byte BitCount { get; }

      /// <summary>
      /// The bit length in ns of the transmitted CAN frame, usually calculated with respect to the preceding bit rate, used for transmission
      /// </summary>
      long EventDuration { get; }

      /// <summary>
      /// The start of frame in ns - relative to the start of the measurement or lifetime of the transmitter
      /// </summary>
      long StartOfFrame { get; }

      /// <summary>
      /// Name of the event in the bus database with regard to the sending node
      /// </summary>
      string EventTypeName { get; }     
     
      /// <summary>
      /// Frame Configuration Flags:
      ///  - StandardFrame
      ///  - ExtendedFrame
      ///  - StandardFD
      ///  - ExtendedFD
      ///  - HighSpeedISO
      /// </summary>
      CANConfigurationData ConfigData { get; set; }
      
   }

   /// <summary>
   /// Interface for a runtime CAN error frame event
   /// </summary>
   public interface ICANErrorFrame : ICANBusEvent
   {
   }

   /// <summary>
   /// Redeclares BitCount as int with "new", which hides the byte BitCount of ICANBusEvent, so an
   /// implementer has to supply both. VNETCANFDFrame serves the int member from its field and
   /// implements the byte member explicitly so that it throws NotSupportedException. Code that
   /// reaches an FD frame through an ICANBusEvent or ICANFrame-style reference and reads BitCount
   /// therefore gets an exception. It must cast to ICANFDBusEvent, or to the class, to get the
   /// count.
   /// </summary>
   public interface ICANFDBusEvent : ICANBusEvent
   {
      /// <summary>
      /// Number of data bits to be expected for this CAN frame , not applicable for CANFD 
      /// </summary>
      new int BitCount { get; } 
   }
}
