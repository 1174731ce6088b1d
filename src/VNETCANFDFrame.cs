using System;
using System.Collections.Generic;
using System.Collections.ObjectModel; 
using System.Text;
using Vector.CANalyzer.Serialization;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

/////////////////////////////////////////////////////////////////////
// -----------------<VNETCANFDFrame.cs>--------------------------  //
/////////////////////////////////////////////////////////////////////
//
// Implementation of the internally used
//  - data structure for a CAN FD frame
//
//
/////////////////////////////////////////////////////////////////////
namespace Vector.CANalyzer.CAN
{
    /// <summary>
    /// Implementation of the CAN FD frame.
    /// </summary>
    [Serializable]
   [Versionable(1, 0, 5)]
   [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", 
      Justification = "Reviewed.")]
   [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1601:PartialElementsMustBeDocumented", 
      Justification = "Reviewed.")]
   public class VNETCANFDFrame : VNETVersionableEvent, ICANFrameFD
   {
      private bool mIsEDL;
      private bool mIsBRS;
      private bool mIsESI;
      /// <summary>
      /// Held as int to back the hiding int BitCount. The byte ICANBusEvent.BitCount never reads
      /// this field and always throws.
      /// </summary>
      private int mBitCount;
      private long mEventDuration;
      private long mStartOfFrame;
      private ApplicationChannel mAppChannel;
      private ulong mTime;
      private uint mCRC;
      /// <summary>
      /// Both lists are created in the default constructor and replaced whole on deserialization.
      /// The getters hand out read-only wrappers, so entries are added only through
      /// AddStuffBitPosition and AddDataByte.
      /// </summary>
      private List<byte> mStuffBitPositions;
      private byte mDLC;
      private uint mID;
      private bool mIsRxFrame;
      private List<byte> mDataBytes;
      private double mBaudrate;
      private double mBaudratePayload;
      private bool mIsSRR;
      private bool mIsR0;
      private bool mIsR1;
      private byte mStuffCount;
      private byte mParityBit;
      private bool mIsISOFormat;
      private CANConfigurationData mConfigData;

	   private string mName = string.Empty;
	   private string mEventTypeName = string.Empty;
	   /// <summary>
	   /// Sampling Point in Data phase for Fast Baudrate
	   /// </summary>
	   private uint mSamplingPointDataPhase = 70;
	   /// <summary>
	   /// Sampling Point in Arbitration phase for Normal Baudrate
	   /// </summary>
	   private uint mSamplingPointArbitration = 70;

	   /// <summary>
	   /// Defaults used by new frames and by data stored before 1.0.2, which has no SJW or BTL
	   /// entries.
	   /// </summary>
	   private byte mSyncJumpWidthArb = 1;
	   private byte mSyncJumpWidthData = 1;
	   private byte mBTLCyclesArb = 8;
	   private byte mBTLCyclesDbr = 8;

      /// <summary>
      /// Constructor to create a new empty CAN FD frame.
      /// </summary>
      public VNETCANFDFrame()
      {
         this.mStuffBitPositions = new List<byte>();
         this.mDataBytes = new List<byte>();
		 this.mEventTypeName = "CAN FD Frame";
         this.mConfigData = new CANConfigurationData(CANConfigurationData.ChannelMode.kCANFDConfiguration);
      }

      /// <summary>
      /// Deserialization constructor for a CAN frame. Parameters are specified by the run time
      /// environment. This constructor is needed for binary serialization.
      /// </summary>
      /// <param name="info">Serialization info as specified by .NET Serialization Framework</param>
      /// <param name="context">Context as specified by .NET Serialization Framework</param>
      protected VNETCANFDFrame(SerializationInfo info, StreamingContext context)
         : base(info, context)
      {
		 // Resets the field defaults before reading. Entries missing from older stored versions
		 // then keep these values: sampling points 70 for data before 1.0.1, and SJW 1 and BTL 8
		 // for data before 1.0.2. mEventTypeName stays empty for data before 1.0.5, unlike the
		 // "CAN FD Frame" set by the default constructor.
		 mName = string.Empty;
		 mEventTypeName = string.Empty;

		 mSamplingPointDataPhase = 70;
		 mSamplingPointArbitration = 70;
		 mSyncJumpWidthArb = 1;
		 mSyncJumpWidthData = 1;
		 mBTLCyclesArb = 8;
		 mBTLCyclesDbr = 8;

         if (info == null)
         {
            throw new NullReferenceException("Serialization info is null !");
         }

		 // ChannelIndex and BusType are read without a version check, so every stored version must
		 // contain them. BusType is stored as int and cast back to the enum.
		 uint channelIndex = (uint)info.GetValue("ChannelIndex", typeof(uint));
		 BusType busType = (BusType)info.GetValue("BusType", typeof(int));
		 this.mAppChannel = new ApplicationChannel(channelIndex, busType);

         this.mBitCount = (int)info.GetValue("mBitCount", typeof(int));
         this.mEventDuration = (long)info.GetValue("mEventDuration", typeof(long));
         this.mStartOfFrame = (long)info.GetValue("mStartOfFrame", typeof(long));
         this.mTime = (ulong)info.GetValue("mTime", typeof(ulong));   
      
         this.mName = (string)info.GetValue("mName", typeof(string));

         this.mCRC = (uint)info.GetValue("mCRC", typeof(uint));
         this.mStuffBitPositions = (List<byte>)info.GetValue("mStuffBitPositions", typeof(List<byte>));
         this.mDLC = (byte)info.GetValue("mDLC", typeof(byte));
         this.mID = (uint)info.GetValue("mID", typeof(uint));
         this.mIsRxFrame = (bool)info.GetValue("mIsRxFrame", typeof(bool));
         this.mDataBytes = (List<byte>)info.GetValue("mDataBytes", typeof(List<byte>));
         this.mBaudrate = (double)info.GetValue("mBaudrate", typeof(double));

         // CAN FD Specific properties
         this.mIsESI = info.GetBoolean("mIsESI");
         // These four flags are read unconditionally, so they are expected in data of every
         // version, including 1.0.0.
         this.mIsEDL = info.GetBoolean("mIsEDL");
         this.mIsBRS = info.GetBoolean("mIsBRS");
         this.mIsSRR = info.GetBoolean("mIsSRR");

		 


         // mStoredVersion comes from the base deserialization. Each later block reads only the
         // entries its version added, because SerializationInfo throws SerializationException for
         // a name that is not present.
         if (this.mStoredVersion >= new Version(1, 0, 1))
         {
            // CAN FD Specific properties
            this.mIsR1 = info.GetBoolean("mIsR1");
            this.mIsR0 = info.GetBoolean("mIsR0");

            this.mSamplingPointArbitration = info.GetUInt32("mSamplingPointArbitration");
            this.mSamplingPointDataPhase = info.GetUInt32("mSamplingPointDataPase");

            this.mBaudratePayload = info.GetDouble("mBaudratePayload");
         }

		 // Entries added in 1.0.2. Older data keeps SJW 1 and BTL 8.
		 if (this.mStoredVersion >= new Version(1, 0, 2))
		 {
			this.mSyncJumpWidthArb = (byte)info.GetValue("SyncJumpWidthArb", typeof(byte));
			this.mSyncJumpWidthData = (byte)info.GetValue("SyncJumpWidthData", typeof(byte));
			this.mBTLCyclesArb = (byte)info.GetValue("BTLCyclesArb", typeof(byte));
			this.mBTLCyclesDbr = (byte)info.GetValue("BTLCyclesDbr", typeof(byte));
		 }

         // CAN FD Specific Details properties
		 if (this.mStoredVersion >= new Version(1, 0, 3))
		 {
			this.mStuffCount = info.GetByte("StuffCount");
			this.mParityBit = info.GetByte("ParityBit");
			this.mIsISOFormat = info.GetBoolean("IsISOFormat");
		 }
		 else
		 {
			 // Data before 1.0.3 has no stuff count, parity or CRC format entries, so they are set
			 // to zero and non-ISO explicitly.
			 this.mStuffCount = 0;
			 this.mParityBit = 0;
			 this.mIsISOFormat = false;
		 }

		 if (this.mStoredVersion >= new Version(1, 0, 4))
		 {
			 // Stored as the int persistence value, not the enum. An unrecognized number yields
			 // kUnknowConfiguration as the mode.
			 int mode = info.GetInt32("ChannelMode");
			 this.mConfigData = new CANConfigurationData(mode);
		 }
		 else
		 {
			 // Data before 1.0.4 is assumed to be FD configuration, matching the default
			 // constructor.
			 this.mConfigData = new CANConfigurationData(CANConfigurationData.ChannelMode.kCANFDConfiguration);
		 }

		 if (this.mStoredVersion >= new Version(1, 0, 5))
		 {
			 this.mEventTypeName = info.GetString("mEventTypeName");
		 }
      }

      /// <summary>
      /// Serializes object according to .Net serialization pattern.
      /// </summary>
      /// <param name="info">Serialziation info as specified by .NET Serialization Framework</param>
      /// <param name="context">Context as specified by .NET Serialization Framework</param>
      /// <exception cref="NullReferenceException">
      /// When info is null.
      /// </exception>
      [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", 
         Justification = "Reviewed.")]
      public override void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         if (info == null)
         {
            throw new NullReferenceException("Serialization info is null !");
         }

         // Base entries are added first. No name below may repeat one the base adds, because
         // AddValue throws SerializationException on a duplicate name.
         base.GetObjectData(info, context);

		 // Every entry is written regardless of version. The key strings must stay exactly as the
		 // constructor reads them, including the spelling of "mSamplingPointDataPase", or stored
		 // data stops loading. A new entry needs a raised Versionable number and a matching
		 // version check in the constructor.
		 info.AddValue("ChannelIndex", this.mAppChannel.ChannelNumber);
         info.AddValue("BusType", (int)this.mAppChannel.BusType);
         info.AddValue("mBitCount", this.mBitCount);
         info.AddValue("mStartOfFrame", this.mStartOfFrame);
         info.AddValue("mEventDuration", this.mEventDuration);
         info.AddValue("mTime", this.mTime);

         info.AddValue("mName", this.mName);

         info.AddValue("mCRC", this.mCRC);
         info.AddValue("mStuffBitPositions", this.mStuffBitPositions);
         info.AddValue("mDLC", this.mDLC);
         info.AddValue("mID", this.mID);
         info.AddValue("mIsRxFrame", this.mIsRxFrame);
         info.AddValue("mDataBytes", this.mDataBytes);
         info.AddValue("mBaudrate", this.mBaudrate);

         // CAN FD Specific properties
         info.AddValue("mIsESI", this.mIsESI);
         info.AddValue("mIsEDL", this.mIsEDL);
         info.AddValue("mIsBRS", this.mIsBRS);
         info.AddValue("mIsSRR", this.mIsSRR);
         info.AddValue("mIsR1", this.mIsR1);
         info.AddValue("mIsR0", this.mIsR0);
         info.AddValue("mSamplingPointArbitration", this.mSamplingPointArbitration);
         info.AddValue("mSamplingPointDataPase", this.mSamplingPointDataPhase);
         info.AddValue("mBaudratePayload", this.mBaudratePayload);

		 info.AddValue("SyncJumpWidthArb", this.mSyncJumpWidthArb);
		 info.AddValue("SyncJumpWidthData", this.mSyncJumpWidthData);
		 info.AddValue("BTLCyclesArb", this.mBTLCyclesArb);
		 info.AddValue("BTLCyclesDbr", this.mBTLCyclesDbr);

		 info.AddValue("StuffCount", this.mStuffCount);
		 info.AddValue("ParityBit", this.mParityBit);
		 info.AddValue("IsISOFormat", this.mIsISOFormat);

         // Writes the int persistence value so that the int constructor of CANConfigurationData
         // can rebuild the mode on load.
         info.AddValue("ChannelMode", this.mConfigData.GetChannelModePersistenceValue);
		 info.AddValue("mEventTypeName", this.mEventTypeName);
      }

      #region ICANFrame Members

      /// <summary>
      /// Value of EDL flag 
      /// </summary>
      public bool IsEDL
      {
         get { return this.mIsEDL; }
         set { this.mIsEDL = value; }
      }

      /// <summary>
      /// Value of BRS flag 
      /// </summary>
      public bool IsBRS
      {
         get { return this.mIsBRS; }
         set { this.mIsBRS = value; }
      }

      /// <summary>
      /// Value of ESI flag 
      /// </summary>
      public bool IsESI
      {
         get { return this.mIsESI; }
         set { this.mIsESI = value; }
      }

      /// <summary>
      /// Value of SRR flag 
      /// </summary>
      public bool IsSRR
      {
         get { return this.mIsSRR; }
         set { this.mIsSRR = value; }
      }


      /// <summary>
      /// Value of RES flag 
      /// </summary>
      public bool IsR1
      {
         get { return this.mIsR1; }
         set { this.mIsR1 = value; }
      }

      /// <summary>
      /// Value of RES flag 
      /// </summary>
      public bool IsR0
      {
         get { return this.mIsR0; }
         set { this.mIsR0 = value; }
      }

      /// <summary>
      /// Property to get and set Sampling Point in Data phase for Fast Baudrate
      /// </summary>
      public uint SamplingPointDataPhase
      {
         get { return this.mSamplingPointDataPhase; }
         set { this.mSamplingPointDataPhase = value; }
      }

      /// <summary>
      /// Property to get and set Sampling Point in Arbitration phase for Normal Baudrate
      /// </summary>
      public uint SamplingPointArbitration
      {
         get { return this.mSamplingPointArbitration; }
         set { this.mSamplingPointArbitration = value; }
      }

	  public byte SyncJumpWidthData 
	  { 
		  get { return this.mSyncJumpWidthData; }
		  set { this.mSyncJumpWidthData = value; }
	  }

	  public byte SyncJumpWidthArb 
	  { 
		  get { return this.mSyncJumpWidthArb; }
		  set { this.mSyncJumpWidthArb = value; }
	  }

	  public byte BTLCyclesArb 
	  { 
		  get { return this.mBTLCyclesArb; }
		  set { this.mBTLCyclesArb = value; }
	  }

	  public byte BTLCyclesDbr 
	  { 
		  get { return this.mBTLCyclesDbr; } 
		  set { this.mBTLCyclesDbr = value; }
	  }

      /// <summary>
      /// Property to get and set the calculated baudrate of payload
      /// </summary>
      public double BaudratePayload
      {
         get { return this.mBaudratePayload; }
         set { this.mBaudratePayload = value; }
      }

      /// <summary>
      /// Cyclic redundancy check for CAN frame
      /// </summary>
      public uint CRC
      {
         get { return this.mCRC; }
         set { this.mCRC = value; }
      }

      /// <summary>
      /// Positions of inserted stuff bits in CAN frame
      /// </summary>
      /// <remarks>
      /// BitPositions are relative to start of frame
      /// </remarks>
      public ReadOnlyCollection<byte> StuffBitPositions
      {
         // AsReadOnly wraps the live list without copying, so positions added later show through a
         // wrapper obtained earlier.
         get { return this.mStuffBitPositions.AsReadOnly(); }
      }

      /// <summary>
      /// Add a new stuff bit position to the list
      /// </summary>
      /// <param name="stuffBitposition">stuff bit position</param>
      public void AddStuffBitPosition(byte stuffBitposition)
      {
         // There is no ordering, duplicate or range check. Positions are kept in the order they
         // are added.
         this.mStuffBitPositions.Add(stuffBitposition);
      }

      /// <summary>
      /// Data length code for CAN frame
      /// </summary>
      public byte DLC
      {
         get { return this.mDLC; }
         set { this.mDLC = value; }
      }

      /// <summary>
      /// Identification for CAN frame
      /// </summary>
      public uint ID
      {
         get { return this.mID; }
         set { this.mID = value; }
      }

      /// <summary>
      /// Flagged whether this frame is received by ECU
      /// </summary>
      public bool IsRxFrame
      {
         get { return this.mIsRxFrame; }
         set { this.mIsRxFrame = value; }
      }

      /// <summary>
      /// Data bytes of the CAN frame
      /// </summary>
      public ReadOnlyCollection<byte> DataBytes
      {
         // Live read-only view; AddDataByte changes what an existing wrapper shows.
         get { return this.mDataBytes.AsReadOnly(); }
      }

      /// <summary>
      /// Add a new data byte to the data bytes list
      /// </summary>
      public void AddDataByte(byte data)
      {
         // Appends without checking against DLC, so DataBytes.Count and DLC can disagree.
         this.mDataBytes.Add(data);
      }

      /// <summary>
      /// Name of the event in the bus database with regard to the sending node
      /// </summary>
      public string EventTypeName
      {
		  get { return this.mEventTypeName; }
          set { this.mEventTypeName = value; }
      }

      /// <summary>
      /// Number of data bits to be expected for this CAN frame
      /// </summary>
      public int BitCount
      {
          get { return this.mBitCount; }
          set { this.mBitCount = value; }
      }

      /// <summary>
      /// The bit length in ns of the transmitted CAN frame, usually calculated with respect to the preceding bit rate, used for transmission
      /// </summary>
      public long EventDuration
      {
         get { return this.mEventDuration; }
         set { this.mEventDuration = value;}
      }

      /// <summary>
      /// The start of frame in ns - relative to the start of the measurement or lifetime of the transmitter
      /// </summary>
      public long StartOfFrame
      {
         get { return this.mStartOfFrame; }
         set { this.mStartOfFrame = value; }
      }

      /// <summary>
      /// Defines the stuffbits inserted in the data phase
      /// </summary>
      public byte StuffCount
      {
         get { return this.mStuffCount; }
         set { this.mStuffCount = value; }
      }
      
      /// <summary>
      /// Parity bit
      /// </summary>
      /// <remarks>
      /// even parity of stuff count field
      /// </remarks>
      public byte ParityBit
      {
         get { return this.mParityBit; }
         set { this.mParityBit = value; }
      }

      /// <summary>
      /// Format for the CRC field
      /// </summary>
      /// <remarks>
      /// ISO: 17 bit CRC
      /// nonISO: 21 bit CRC
      /// </remarks>
      public bool IsISOFormat
      {
         get { return this.mIsISOFormat; }
         set { this.mIsISOFormat = value; }
      }

      #endregion

      #region ICANBusEvent Members

      public string Name
      {
         get 
         {
            return this.mName;
         }
         set
         {
            this.mName = value;
         }
      }

      public ApplicationChannel AppChannel
      {
         get
         {
            return this.mAppChannel;
         }
         set
         {
            this.mAppChannel = value;
         }
      }

      public double Baudrate
      {
         get
         {
            return this.mBaudrate;
         }
         set
         {
            this.mBaudrate = value;
         }
      }

      public ulong Time
      {
         get
         {
            return this.mTime;
         }
         set
         {
            this.mTime = value;
         }
      }

      /// <summary>
      /// Explicit byte implementation demanded by ICANBusEvent. It always throws, so the int
      /// BitCount is the only usable count.
      /// </summary>
      byte ICANBusEvent.BitCount {
         get { throw new NotSupportedException(); }
      }
      #endregion

      #region ICANFrameFD Members


      public CANConfigurationData ConfigData
      {
         get
         {
            return this.mConfigData;
         }
         set
         {
            this.mConfigData = value;
         }
      }

      #endregion
   }
}
