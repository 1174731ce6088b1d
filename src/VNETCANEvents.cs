/*
 * Defines serializable CAN bus events that carry their own serialization version. The base class
 * writes the current version and, when an event is deserialized, reads back the version it was
 * stored with. The error-frame and basic-frame classes write every field they know under a fixed
 * key. Their deserialization constructors chain to the base constructor first, so the stored
 * version is known before the subclass branches on it. Each field missing from older data gets a
 * default, which usually matches the field initializer. Key names are the persisted format, so
 * renaming a key breaks reading of previously stored events.
 */
using System;
using Vector.CANalyzer;
using System.Runtime.Serialization;
using Vector.CANalyzer.Serialization;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Vector.CANalyzer.CAN
{
	/// Versionable serializable base class
	public abstract class VNETVersionableEvent : ISerializable
	{
		#region Protected Constructor
		/// Protected constructor used to retrieve serialized code version from serialization info
		protected VNETVersionableEvent(SerializationInfo info, StreamingContext context)
		{
			// Looks up the version for the runtime type, not for this abstract class, so a
			// subclass gets its own version number here.
			VersionHelper.CheckForVersionableComponent(this.GetType(), out mCurrentVersion);
			// Reads the stored version as a Version first; only if that throws does it try the
			// older SerializationVersion form. When the older form is read or the 1.0.0 fallback
			// is used, mStoredVersion keeps its initial 0.0.0. Every subclass check such as `>=
			// 1.0.1` then fails, and all fields take their legacy keys or defaults.
			try
			{
				this.mStoredVersion = (Version)info.GetValue("SerializationVersion", typeof(Version));
			}
			catch (Exception)
			{
				try
				{
					this.mOldVersion = (SerializationVersion)info.GetValue("SerializationVersion", typeof(SerializationVersion));
				}
				catch
				{
					// Neither form is readable, so the data is treated as version 1.0.0 in the
					// legacy representation.
					this.mOldVersion = new SerializationVersion(1, 0, 0);
				}
			}
		}
		#endregion

		#region Protected Attributes
		/// Component's serialization version.
		protected Version mCurrentVersion = new Version(0, 0, 0);
		/// Serialization reference code version. Used for serialization management.
		protected Version mStoredVersion = new Version(0, 0, 0);
		/// <summary>
		/// Set only on the deserialization fallback paths above. The constructor assignments
		/// replace this initializer value.
		/// </summary>
		protected SerializationVersion mOldVersion = SerializationVersion.MakeVersion(0, 0, 0);
		#endregion

		#region Constructors
		/// <summary>
		/// Used for events built in code rather than restored. mStoredVersion stays 0.0.0 until the
		/// event is serialized and read back.
		/// </summary>
		public VNETVersionableEvent()
		{
		}
		#endregion
		#region ISerializable Members

		/// Retrieve object data for serialization
		/// Serialization info
		/// Streaming context
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new System.NullReferenceException("Serialization info is null !");
			}

			// Refreshed before writing so the written version matches the runtime type, even for
			// an object created with the parameterless constructor.
			VersionHelper.CheckForVersionableComponent(this.GetType(), out mCurrentVersion);

			// Same key the deserialization constructor reads. Subclasses call this first, so the
			// version is present alongside their fields.
			info.AddValue("SerializationVersion", this.mCurrentVersion);
		}

		#endregion
	}

	/// CANOE/CANalyzer VNET CAN Error frame class
	[Serializable]
	[Versionable(1, 0, 8)]
	public class VNETCANErrorFrame : VNETVersionableEvent, ICANErrorFrame
	{
		#region Serialization
		/// Protected constructor used for object deserialization
		/// Serialization info
		/// Streaming context
		protected VNETCANErrorFrame(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null)
			{
				throw new System.NullReferenceException("Serialization info is null !");
			}

			this.mBitCount = (byte)info.GetValue("mBitCount", typeof(byte));
			this.mEventDuration = (long)info.GetValue("mEventDuration", typeof(long));
			this.mStartOfFrame = (long)info.GetValue("mStartOfFrame", typeof(long));
			// From 1.0.1 on, the channel is stored as a channel index plus a bus type instead of
			// as a serialized ApplicationChannel object. Older data still uses the "mAppChannel"
			// key.
			if (mStoredVersion >= new Version(1, 0, 1))
			{
				uint channelIndex = (uint)info.GetValue("ChannelIndex", typeof(uint));
				// GetObjectData stores BusType as an int, so it is read as int and then cast to
				// the enum.
				BusType busType = (BusType)(int)info.GetValue("BusType", typeof(int));
				this.mAppChannel = new ApplicationChannel(channelIndex, busType);
			}
			else
			{
				this.mAppChannel = (ApplicationChannel)info.GetValue("mAppChannel", typeof(ApplicationChannel));
			}
			this.mTime = (ulong)info.GetValue("mTime", typeof(ulong));
			this.mName = (string)info.GetValue("mName", typeof(string));
			this.mDLC = (byte)info.GetValue("mDLC", typeof(byte));
			this.mID = (uint)info.GetValue("mID", typeof(uint));
			this.mDataBytes = (List<byte>)info.GetValue("mDataBytes", typeof(List<byte>));
			this.mBaudrate = (double)info.GetValue("mBaudrate", typeof(double));
			this.mFlags = (ushort)info.GetValue("mFlags", typeof(ushort));
			this.mErrorCodeExt = (ushort)info.GetValue("mErrorCodeExt", typeof(ushort));
			this.mErrorPosition = (byte)info.GetValue("mErrorPosition", typeof(byte));

			// Payload baudrate and both sample points first appear in 1.0.2. The persisted keys
			// ("mSamplePointArbitrationPhase", "mSamplePointDataPhase") differ from the field
			// names and must stay as they are. Older data gets payload baudrate 0 and sample
			// points of 70.
			if (mStoredVersion >= new Version(1, 0, 2))
			{
				this.mPayloadBaudrate = info.GetDouble("mPayloadBaudrate");
				this.mSamplingPointArbitrationPhase = info.GetUInt32("mSamplePointArbitrationPhase");
				this.mSamplingPointPayloadPhase = info.GetUInt32("mSamplePointDataPhase");
			}
			else
			{
				this.mPayloadBaudrate = 0;
				this.mSamplingPointArbitrationPhase = 70;
				this.mSamplingPointPayloadPhase = 70;
			}
			// Arbitration-phase sync jump width and BTL cycles arrive in 1.0.3. The defaults of 1
			// and 8 match the field initializers.
			if (mStoredVersion >= new Version(1, 0, 3))
			{
				this.mSyncJumpWidthArb = (byte)info.GetValue("SyncJumpWidth", typeof(byte));
				this.mBTLCyclesArb = (byte)info.GetValue("BTLCycles", typeof(byte));
			}
			else
			{
				this.mSyncJumpWidthArb = 1;
				this.mBTLCyclesArb = 8;
			}

			// Before 1.0.4 only the byte position existed, so it is copied into the wider short
			// field that ErrorPosition exposes. A stored position of 200 therefore reads back as
			// 200.
			if (mStoredVersion >= new Version(1, 0, 4))
			{
				this.mErrorPositionExt = (short)info.GetValue("mErrorPositionExt", typeof(short));
			}
			else
			{
				this.mErrorPositionExt = this.mErrorPosition;
			}
			// Stuff count, parity bit and the ISO flag arrive in 1.0.5. Older data gets 0, false
			// and false.
			if (mStoredVersion >= new Version(1, 0, 5))
			{
				this.mStuffCount = info.GetByte("StuffCount");
				this.mParityBit = info.GetBoolean("ParityBit");
				this.mIsISOFormat = info.GetBoolean("IsISOFormat");
			}
			else
			{
				this.mStuffCount = 0;
				this.mParityBit = false;
				this.mIsISOFormat = false;
			}
			// Data-phase sync jump width and BTL cycles arrive in 1.0.6, with the same 1 and 8
			// defaults as the arbitration phase.
			if (mStoredVersion >= new Version(1, 0, 6))
			{
				this.mSyncJumpWidthData = (byte)info.GetValue("SyncJumpWidthData", typeof(byte));
				this.mBTLCyclesData = (byte)info.GetValue("BTLCyclesData", typeof(byte));
			}
			else
			{
				this.mSyncJumpWidthData = 1;
				this.mBTLCyclesData = 8;
			}

			// From 1.0.7 on, the channel mode is stored as an int and rebuilt through the int
			// constructor. Older data infers the mode from the payload baudrate read above. It
			// depends on that block running first.
			if (mStoredVersion >= new Version(1, 0, 7))
			{
				this.mConfigData = new CANConfigurationData(info.GetInt32("ChannelMode"));
			}
			else
			{
				// A zero payload baudrate, which includes every record older than 1.0.2, maps to
				// the classic CAN configuration. Any other value, for example 2000000 from a 1.0.2
				// record, maps to the unknown configuration.
				if (this.mPayloadBaudrate == 0)
				{
					this.mConfigData = new CANConfigurationData(CANConfigurationData.ChannelMode.kCANConfiguration);
				}
				else
				{
					this.mConfigData = new CANConfigurationData(CANConfigurationData.ChannelMode.kUnknowConfiguration);
				}
			}
			// Older data leaves the event type name at its string.Empty initializer.
			if (mStoredVersion >= new Version(1, 0, 8))
			{
				this.mEventTypeName = info.GetString("mEventTypeName");
			}
		}

		/// Retrieve object data for serialization
		/// Serialization info
		/// Streaming context
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			if (info == null)
			{
				throw new System.NullReferenceException("Serialization info is null !");
			}

			// The base writes "SerializationVersion" first, so the reader can select its version
			// branches. Every key is always written in the newest layout, whatever version the
			// object was read from.
			base.GetObjectData(info, context);

			info.AddValue("mBitCount", this.mBitCount);
			info.AddValue("mStartOfFrame", this.mStartOfFrame);
			info.AddValue("mEventDuration", this.mEventDuration);
			info.AddValue("mTime", this.mTime);
			info.AddValue("mName", this.mName);
			info.AddValue("mDLC", this.mDLC);
			info.AddValue("mID", this.mID);
			info.AddValue("mDataBytes", this.mDataBytes);
			info.AddValue("mBaudrate", this.mBaudrate);
			info.AddValue("mFlags", this.mFlags);
			info.AddValue("mErrorCodeExt", this.mErrorCodeExt);
			info.AddValue("mErrorPosition", this.mErrorPosition);
			info.AddValue("mErrorPositionExt", this.mErrorPositionExt);
			// The channel is saved only as index plus bus type, never under "mAppChannel".
			// AppChannel must be set before serializing, because its members are read here.
			info.AddValue("ChannelIndex", this.mAppChannel.ChannelNumber);
			info.AddValue("BusType", (int)this.mAppChannel.BusType);
			info.AddValue("mPayloadBaudrate", this.mPayloadBaudrate);
			info.AddValue("mSamplePointArbitrationPhase", this.mSamplingPointArbitrationPhase);
			info.AddValue("mSamplePointDataPhase", this.mSamplingPointPayloadPhase);
			info.AddValue("SyncJumpWidth", this.mSyncJumpWidthArb);
			info.AddValue("BTLCycles", this.mBTLCyclesArb);
			info.AddValue("StuffCount", this.mStuffCount);
			info.AddValue("ParityBit", this.mParityBit);
			info.AddValue("IsISOFormat", this.mIsISOFormat);
			info.AddValue("SyncJumpWidthData", this.mSyncJumpWidthData);
			info.AddValue("BTLCyclesData", this.mBTLCyclesData);
			// Persists the mode as an int, which the 1.0.7 branch of the constructor turns back
			// into a CANConfigurationData.
			info.AddValue("ChannelMode", this.mConfigData.GetChannelModePersistenceValue);
			info.AddValue("mEventTypeName", this.mEventTypeName);
		}
		#endregion

		#region Constructor
		/// Constructor
		public VNETCANErrorFrame()
		{
			// Lists are created here so AddDataByte works on a new event. AppChannel remains null
			// until assigned.
			this.mDataBytes = new List<byte>();
			this.mConfigData = new CANConfigurationData(CANConfigurationData.ChannelMode.kUnknowConfiguration);
		}
		#endregion
		private string mName = string.Empty;
		private string mEventTypeName = string.Empty;
		private byte mBitCount = 0;
		private long mEventDuration = 0;
		private long mStartOfFrame = 0;
		private ApplicationChannel mAppChannel = null;
		private ulong mTime = 0;
		private double mBaudrate = 0;
		private double mPayloadBaudrate = 0;
		private byte mDLC = 0;
		private uint mID = 0;
		private List<byte> mDataBytes = null;
		private ushort mFlags = 0;
		private byte mErrorPosition = 0;
		/// <summary>
		/// Backing value for the ErrorPosition property. The byte mErrorPosition is still written
		/// separately under its own key.
		/// </summary>
		private short mErrorPositionExt = 0;
		private ushort mErrorCodeExt = 0;
		/// <summary>
		/// 70 is also the default used when reading data older than 1.0.2.
		/// </summary>
		private uint mSamplingPointPayloadPhase = 70;
		private uint mSamplingPointArbitrationPhase = 70;
		private byte mSyncJumpWidthArb = 1;
		private byte mBTLCyclesArb = 8;
		private byte mSyncJumpWidthData = 1;
		private byte mBTLCyclesData = 8;
		private byte mStuffCount = 0;
		private bool mParityBit = false;
		private bool mIsISOFormat = false;
		private CANConfigurationData mConfigData;
		public string EventTypeName
		{
			get
			{
				return this.mEventTypeName;
			}
			set
			{
				mEventTypeName = value;
			}
		}

		public byte BitCount
		{
			get
			{
				return this.mBitCount;
			}
			set
			{
				this.mBitCount = value;
			}
		}

		public long EventDuration
		{
			get
			{
				return this.mEventDuration;
			}
			set
			{
				this.mEventDuration = value;
			}
		}

		public long StartOfFrame
		{
			get
			{
				return this.mStartOfFrame;
			}
			set
			{
				this.mStartOfFrame = value;
			}
		}

		public ushort Flags
		{
			get
			{
				return this.mFlags;
			}
			set
			{
				this.mFlags = value;
			}
		}

		/// <summary>
		/// Exposes the short extended position, not the byte mErrorPosition. Setting it leaves
		/// mErrorPosition unchanged, so the two stored keys can hold different values.
		/// </summary>
		public short ErrorPosition
		{
			get
			{
				return this.mErrorPositionExt;
			}
			set
			{
				this.mErrorPositionExt = value;
			}
		}

		public ushort ErrorCodeExt
		{
			get
			{
				return this.mErrorCodeExt;
			}
			set
			{
				this.mErrorCodeExt = value;
			}
		}

		public byte DLC
		{
			get
			{
				return this.mDLC;
			}
			set
			{
				this.mDLC = value;
			}
		}

		public uint ID
		{
			get
			{
				return this.mID;
			}
			set
			{
				this.mID = value;
			}
		}

		/// <summary>
		/// Returns a read-only wrapper over the live list. Bytes added later through AddDataByte
		/// appear in a wrapper obtained earlier.
		/// </summary>
		public ReadOnlyCollection<byte> DataBytes
		{
			get
			{
				return this.mDataBytes.AsReadOnly();
			}
		}

		/// <summary>
		/// The only way to add payload bytes. Nothing here compares the count with DLC.
		/// </summary>
		public void AddDataByte(byte data)
		{
			this.mDataBytes.Add(data);
		}

		public byte SyncJumpWidthArb
		{
			get
			{
				return this.mSyncJumpWidthArb;
			}
			set
			{
				this.mSyncJumpWidthArb = value;
			}
		}

		public byte BTLCyclesArb
		{
			get
			{
				return this.mBTLCyclesArb;
			}
			set
			{
				this.mBTLCyclesArb = value;
			}
		}

		public byte SyncJumpWidthData
		{
			get
			{
				return this.mSyncJumpWidthData;
			}
			set
			{
				this.mSyncJumpWidthData = value;
			}
		}

		public byte BTLCyclesData
		{
			get
			{
				return this.mBTLCyclesData;
			}
			set
			{
				this.mBTLCyclesData = value;
			}
		}

		public byte StuffCount
		{
			get
			{
				return this.mStuffCount;
			}
			set
			{
				this.mStuffCount = value;
			}
		}

		public bool ParityBit
		{
			get
			{
				return this.mParityBit;
			}
			set
			{
				this.mParityBit = value;
			}
		}

		public bool IsISOFormat
		{
			get
			{
				return this.mIsISOFormat;
			}
			set
			{
				this.mIsISOFormat = value;
			}
		}

		/// <summary>
		/// Can be replaced with any instance, including null. GetObjectData reads its persistence
		/// value, so it must be non-null when serializing.
		/// </summary>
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

		/// Application channel
		public ApplicationChannel AppChannel
		{
			get
			{
				return this.mAppChannel;
			}
			set
			{
				// Serialization takes ChannelNumber and BusType from this object, so the reference
				// given here defines what is stored.
				this.mAppChannel = value;
			}
		}

		/// Event time MSB: nanosecond LSB: nanosecond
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

		public double PayloadBaudrate
		{
			get
			{
				return this.mPayloadBaudrate;
			}
			set
			{
				this.mPayloadBaudrate = value;
			}
		}

		public uint SamplePointArbitrationPhase
		{
			get
			{
				return this.mSamplingPointArbitrationPhase;
			}
			set
			{
				this.mSamplingPointArbitrationPhase = value;
			}
		}

		public uint SamplePointPayloadPhase
		{
			get
			{
				return this.mSamplingPointPayloadPhase;
			}
			set
			{
				this.mSamplingPointPayloadPhase = value;
			}
		}
		#endregion
	}

	/// CANOE/CANalyzer VNET CAN basic frame class
	[Serializable]
	[Versionable(1, 0, 6)]
	public class VNETCANFrame : VNETVersionableEvent, ICANFrame
	{
		#region Serialization
		/// Protected constructor used for object deserialization
		/// Serialization info
		/// Streaming context
		protected VNETCANFrame(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// After the base constructor has set mStoredVersion, the fields common to all versions
			// are read unconditionally. Every key from mBitCount to mBaudrate must therefore exist
			// in any stored frame.
			if (info == null)
			{
				throw new System.NullReferenceException("Serialization info is null !");
			}

			this.mBitCount = (byte)info.GetValue("mBitCount", typeof(byte));
			this.mEventDuration = (long)info.GetValue("mEventDuration", typeof(long));
			this.mStartOfFrame = (long)info.GetValue("mStartOfFrame", typeof(long));

			// backwards Compatibility - Version 0.0.0 inherits from ApplicationChannel. Therefore mAppChannel should no longer be saved as it is obsolete! As first field at same depth, the data is still read here.
			if (mStoredVersion >= new Version(1, 0, 1))
			{
				uint channelIndex = (uint)info.GetValue("ChannelIndex", typeof(uint));
				// BusType is stored as an int by GetObjectData, hence the double cast.
				BusType busType = (BusType)(int)info.GetValue("BusType", typeof(int));
				this.mAppChannel = new ApplicationChannel(channelIndex, busType);
			}
			else
			{
				this.mAppChannel = (ApplicationChannel)info.GetValue("mAppChannel", typeof(ApplicationChannel));
			}

			this.mTime = (ulong)info.GetValue("mTime", typeof(ulong));
			this.mName = (string)info.GetValue("mName", typeof(string));
			this.mCRC = (uint)info.GetValue("mCRC", typeof(uint));
			// Restored as the whole list object under one key. AddStuffBitPosition keeps appending
			// to the restored list.
			this.mStuffBitPositions = (List<byte>)info.GetValue("mStuffBitPositions", typeof(List<byte>));
			this.mDLC = (byte)info.GetValue("mDLC", typeof(byte));
			this.mID = (uint)info.GetValue("mID", typeof(uint));
			this.mIsRemoteFrame = (bool)info.GetValue("mIsRemoteFrame", typeof(bool));
			this.mIsRxFrame = (bool)info.GetValue("mIsRxFrame", typeof(bool));
			this.mDataBytes = (List<byte>)info.GetValue("mDataBytes", typeof(List<byte>));
			this.mBaudrate = (double)info.GetValue("mBaudrate", typeof(double));

			// Before 1.0.2 the SRR flag keeps its false initializer.
			if (mStoredVersion >= new Version(1, 0, 2))
			{
				this.mIsSRR = info.GetBoolean("mIsSRR");
			}
			// Before 1.0.3 both reserved-bit flags stay false.
			if (mStoredVersion >= new Version(1, 0, 3))
			{
				this.mIsR0 = info.GetBoolean("mIsR0");
				this.mIsR1 = info.GetBoolean("mIsR1");
			}
			// Before 1.0.4 these keep their initializers: sync jump width 1, BTL cycles 8, sample
			// point 70. In this class the sample point is persisted as a long.
			if (mStoredVersion >= new Version(1, 0, 4))
			{
				this.mSyncJumpWidth = info.GetByte("SyncJumpWidth");
				this.mBTLCycles = info.GetByte("BTLCycles");
				this.mSamplePoint = info.GetInt64("SamplePoint");
			}
			// Unlike the error frame, data older than 1.0.5 does not infer a mode and always gets
			// the unknown configuration.
			if (mStoredVersion >= new Version(1, 0, 5))
			{
				this.mConfigData = new CANConfigurationData(info.GetInt32("ChannelMode"));
			}
			else
			{
				this.mConfigData = new CANConfigurationData(CANConfigurationData.ChannelMode.kUnknowConfiguration);
			}
			// Before 1.0.6 the event type name stays string.Empty.
			if (mStoredVersion >= new Version(1, 0, 6))
			{
				this.mEventTypeName = info.GetString("mEventTypeName");
			}
		}

		/// Retrieve object data for serialization
		/// Serialization info
		/// Streaming context
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			if (info == null)
			{
				throw new System.NullReferenceException("Serialization info is null !");
			}

			// Writes the version first, then every field in the newest layout. This is why a round
			// trip upgrades an older frame to 1.0.6 data.
			base.GetObjectData(info, context);

			info.AddValue("mBitCount", this.mBitCount);
			info.AddValue("mStartOfFrame", this.mStartOfFrame);
			info.AddValue("mEventDuration", this.mEventDuration);
			info.AddValue("mTime", this.mTime);
			info.AddValue("mName", this.mName);
			info.AddValue("mCRC", this.mCRC);
			info.AddValue("mStuffBitPositions", this.mStuffBitPositions);
			info.AddValue("mDLC", this.mDLC);
			info.AddValue("mID", this.mID);
			info.AddValue("mIsRemoteFrame", this.mIsRemoteFrame);
			info.AddValue("mIsRxFrame", this.mIsRxFrame);
			info.AddValue("mDataBytes", this.mDataBytes);
			info.AddValue("mBaudrate", this.mBaudrate);
			// The channel is saved as index and bus type only. AppChannel must be set at this
			// point.
			info.AddValue("ChannelIndex", this.mAppChannel.ChannelNumber);
			info.AddValue("BusType", (int)this.mAppChannel.BusType);
			info.AddValue("mIsSRR", this.mIsSRR);
			info.AddValue("mIsR0", this.mIsR0);
			info.AddValue("mIsR1", this.mIsR1);
			info.AddValue("SyncJumpWidth", this.mSyncJumpWidth);
			info.AddValue("BTLCycles", this.mBTLCycles);
			info.AddValue("SamplePoint", this.mSamplePoint);
			// Persisted as an int and restored by the ChannelMode branch of the constructor.
			info.AddValue("ChannelMode", this.mConfigData.GetChannelModePersistenceValue);
			info.AddValue("mEventTypeName", this.mEventTypeName);
		}
		#endregion

		#region Constructor
		/// Constructor
		public VNETCANFrame()
		{
			// Both lists are created so the Add methods work. mConfigData starts as unknown,
			// matching the default for data older than 1.0.5.
			this.mStuffBitPositions = new List<byte>();
			this.mDataBytes = new List<byte>();
			this.mConfigData = new CANConfigurationData(CANConfigurationData.ChannelMode.kUnknowConfiguration);
		}
		#endregion
		private string mName = string.Empty;
		private string mEventTypeName = string.Empty;
		private byte mSyncJumpWidth = 1;
		private byte mBTLCycles = 8;
		/// <summary>
		/// Same default of 70 used when data older than 1.0.4 is read.
		/// </summary>
		private long mSamplePoint = 70;
		public uint CRC
		{
			get
			{
				return this.mCRC;
			}
			set
			{
				this.mCRC = value;
			}
		}

		public bool IsR1
		{
			get
			{
				return this.mIsR1;
			}
			set
			{
				this.mIsR1 = value;
			}
		}

		public bool IsR0
		{
			get
			{
				return this.mIsR0;
			}
			set
			{
				this.mIsR0 = value;
			}
		}

		public byte SyncJumpWidth
		{
			get
			{
				return this.mSyncJumpWidth;
			}
			set
			{
				this.mSyncJumpWidth = value;
			}
		}

		public byte BTLCycles
		{
			get
			{
				return this.mBTLCycles;
			}
			set
			{
				this.mBTLCycles = value;
			}
		}

		public long SamplePoint
		{
			get
			{
				return this.mSamplePoint;
			}
			set
			{
				this.mSamplePoint = value;
			}
		}

		public bool IsSRR
		{
			get
			{
				return this.mIsSRR;
			}
			set
			{
				this.mIsSRR = value;
			}
		}

		/// <summary>
		/// Read-only view over the live stuff-bit list. Entries come only from AddStuffBitPosition
		/// or from deserialization.
		/// </summary>
		public ReadOnlyCollection<byte> StuffBitPositions
		{
			get
			{
				return this.mStuffBitPositions.AsReadOnly();
			}
		}

		/// <summary>
		/// Appends in call order. Nothing here sorts the positions or removes duplicates.
		/// </summary>
		public void AddStuffBitPosition(byte stuffBitposition)
		{
			this.mStuffBitPositions.Add(stuffBitposition);
		}

		public byte DLC
		{
			get
			{
				return this.mDLC;
			}
			set
			{
				this.mDLC = value;
			}
		}

		public uint ID
		{
			get
			{
				return this.mID;
			}
			set
			{
				this.mID = value;
			}
		}

		public bool IsRemoteFrame
		{
			get
			{
				return this.mIsRemoteFrame;
			}
			set
			{
				this.mIsRemoteFrame = value;
			}
		}

		public bool IsRxFrame
		{
			get
			{
				return this.mIsRxFrame;
			}
			set
			{
				this.mIsRxFrame = value;
			}
		}

		/// <summary>
		/// Read-only wrapper over the live payload list. Use AddDataByte to change the contents.
		/// </summary>
		public ReadOnlyCollection<byte> DataBytes
		{
			get
			{
				return this.mDataBytes.AsReadOnly();
			}
		}

		/// <summary>
		/// Appends without comparing the count to DLC.
		/// </summary>
		public void AddDataByte(byte data)
		{
			this.mDataBytes.Add(data);
		}

		public string EventTypeName
		{
			get
			{
				return this.mEventTypeName;
			}
			set
			{
				mEventTypeName = value;
			}
		}

		public byte BitCount
		{
			get
			{
				return this.mBitCount;
			}
			set
			{
				this.mBitCount = value;
			}
		}

		public long EventDuration
		{
			get
			{
				return this.mEventDuration;
			}
			set
			{
				this.mEventDuration = value;
			}
		}

		public long StartOfFrame
		{
			get
			{
				return this.mStartOfFrame;
			}
			set
			{
				this.mStartOfFrame = value;
			}
		}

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

		/// Application channel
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

		/// Event time MSB: nanosecond LSB: nanosecond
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

		#endregion
		private byte mBitCount = 0;

		private long mEventDuration = 0;

		private long mStartOfFrame = 0;

		private ApplicationChannel mAppChannel = null;

		private ulong mTime = 0;
		private uint mCRC = 0;
		/// <summary>
		/// Stays null for deserialized frames only if the stored list was null. The parameterless
		/// constructor always replaces it.
		/// </summary>
		private List<byte> mStuffBitPositions = null;
		private byte mDLC = 0;
		private uint mID = 0;
		private bool mIsRemoteFrame = false;
		private bool mIsRxFrame = false;
		private List<byte> mDataBytes = null;
		private double mBaudrate = 0;
		private bool mIsSRR = false;
		private bool mIsR0 = false;
		private bool mIsR1 = false;
		private CANConfigurationData mConfigData;
	}
}
