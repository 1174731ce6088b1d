/*
 * Checks that the three frame classes survive saving and loading. It does this in two ways.
 * Round-trip tests save a fully populated frame with BinaryFormatter, load it back, and compare
 * every entry that GetObjectData writes for the saved and the loaded object. Legacy tests build a
 * SerializationInfo by hand in an older layout and pass it to the deserialization constructor
 * through small nested subclasses. They then assert which values are read and which defaults fill
 * the missing entries. The version entry in these layouts is a legacy SerializationVersion, a
 * System.Version, or absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Vector.CANalyzer.Serialization;
using Xunit;

namespace Vector.CANalyzer.CAN.Tests
{
   /// <summary>
   /// Tests of saving and loading the frame events, at the current and at older stored layouts
   /// </summary>
   public class FrameSerializationTests
   {
      /// <summary>
      /// Saves the frame with a BinaryFormatter, loads it back and checks that the loaded frame
      /// stores the same value under every key as the frame that was saved
      /// </summary>
      private static T AssertRoundTripKeepsEveryEntry<T>(T frame) where T : ISerializable
      {
         BinaryFormatter formatter = new BinaryFormatter();
         T loaded;
         using (MemoryStream stream = new MemoryStream())
         {
            // Rewinding is needed because Serialize leaves the position at the end of what it
            // wrote.
            formatter.Serialize(stream, frame);
            stream.Position = 0;
            loaded = (T)formatter.Deserialize(stream);
         }

         // Compares the entries GetObjectData writes, not the properties, so every stored key is
         // covered, including ones that have no public getter.
         SerializationInfo saved = StoredEntries(frame);
         SerializationInfo reloaded = StoredEntries(loaded);
         // Equal counts together with the lookup of each saved name below mean the loaded frame
         // writes exactly the same key set. GetValue throws for a name that is absent.
         Assert.Equal(saved.MemberCount, reloaded.MemberCount);
         foreach (SerializationEntry entry in saved)
         {
            Assert.Equal(entry.Value, reloaded.GetValue(entry.Name, entry.ObjectType));
         }
         return loaded;
      }

      private static SerializationInfo StoredEntries(ISerializable frame)
      {
         // FormatterConverter lets GetValue convert an entry to the requested type. Passing each
         // entry's own ObjectType keeps the comparison type-exact.
         SerializationInfo info = new SerializationInfo(frame.GetType(), new FormatterConverter());
         frame.GetObjectData(info, new StreamingContext());
         return info;
      }

      [Fact]
      public void CANFrameKeepsEveryStoredField()
      {
         // Id2Xtd sets bit 31, so the frame carries the extended id 0x8C482010.
         VNETCANFrame frame = new VNETCANFrame
         {
            ID = CANId.Id2Xtd(0x0C482010), DLC = 2, CRC = 0x1234, BitCount = 80,
            EventDuration = 160000, StartOfFrame = 42, Time = 123456789, Baudrate = 500000,
            Name = "Frame1", EventTypeName = "Type1", AppChannel = new ApplicationChannel(2, BusType.CAN),
            IsRemoteFrame = true, IsRxFrame = true, IsSRR = true, IsR0 = true, IsR1 = true,
            SyncJumpWidth = 3, BTLCycles = 16, SamplePoint = 80,
            ConfigData = new CANConfigurationData(CANConfigurationData.ChannelMode.kCANConfiguration)
         };
         frame.AddDataByte(0xAB);
         frame.AddDataByte(0xCD);
         // Stuff bit positions are stored in their own list, so the round trip checks that they
         // are kept.
         frame.AddStuffBitPosition(17);

         VNETCANFrame loaded = AssertRoundTripKeepsEveryEntry(frame);

         Assert.Equal(new byte[] { 0xAB, 0xCD }, loaded.DataBytes);
         Assert.Equal(2u, loaded.AppChannel.ChannelNumber);
         Assert.Equal(CANConfigurationData.ChannelMode.kCANConfiguration, loaded.ConfigData.GetChannelMode);
      }

      [Fact]
      public void ErrorFrameKeepsEveryStoredField()
      {
         VNETCANErrorFrame frame = new VNETCANErrorFrame
         {
            ID = 0x123, DLC = 1, BitCount = 20, EventDuration = 40000, StartOfFrame = 7,
            Time = 987654321, Baudrate = 250000, PayloadBaudrate = 2000000,
            Name = "Error1", EventTypeName = "ErrorType", AppChannel = new ApplicationChannel(3, BusType.CAN),
            Flags = 0x0101, ErrorCodeExt = 0x0202, ErrorPosition = 300,
            SamplePointArbitrationPhase = 75, SamplePointPayloadPhase = 85,
            SyncJumpWidthArb = 2, BTLCyclesArb = 10, SyncJumpWidthData = 4, BTLCyclesData = 12,
            StuffCount = 5, ParityBit = true, IsISOFormat = true,
            ConfigData = new CANConfigurationData(CANConfigurationData.ChannelMode.kCANFDConfiguration)
         };
         frame.AddDataByte(0x55);

         VNETCANErrorFrame loaded = AssertRoundTripKeepsEveryEntry(frame);

         Assert.Equal(300, loaded.ErrorPosition);
         Assert.Equal(3u, loaded.AppChannel.ChannelNumber);
         Assert.Equal(CANConfigurationData.ChannelMode.kCANFDConfiguration, loaded.ConfigData.GetChannelMode);
      }

      [Fact]
      public void FDFrameKeepsEveryStoredField()
      {
         VNETCANFDFrame frame = new VNETCANFDFrame
         {
            ID = 0x456, DLC = 9, CRC = 0x1ABCD, BitCount = 300, EventDuration = 90000,
            StartOfFrame = 11, Time = 555, Baudrate = 500000, BaudratePayload = 2000000,
            Name = "FD1", EventTypeName = "FDType", AppChannel = new ApplicationChannel(4, BusType.CAN),
            IsRxFrame = true, IsEDL = true, IsBRS = true, IsESI = true, IsSRR = true, IsR0 = true, IsR1 = true,
            SamplingPointArbitration = 80, SamplingPointDataPhase = 60,
            SyncJumpWidthArb = 2, SyncJumpWidthData = 3, BTLCyclesArb = 20, BTLCyclesDbr = 10,
            StuffCount = 6, ParityBit = 1, IsISOFormat = true,
            ConfigData = new CANConfigurationData(CANConfigurationData.ChannelMode.kCANConfiguration)
         };
         // Twelve data bytes go with DLC 9, which in CAN FD stands for a 12-byte payload.
         for (int i = 0; i < 12; i++)
         {
            frame.AddDataByte((byte)i);
         }
         frame.AddStuffBitPosition(9);

         VNETCANFDFrame loaded = AssertRoundTripKeepsEveryEntry(frame);

         Assert.Equal(300, loaded.BitCount);
         Assert.Equal(4u, loaded.AppChannel.ChannelNumber);
         Assert.Equal(CANConfigurationData.ChannelMode.kCANConfiguration, loaded.ConfigData.GetChannelMode);
      }

      [Fact]
      public void FDFrameBitCountIsOnlyReadableAsInt()
      {
         VNETCANFDFrame frame = new VNETCANFDFrame();
         frame.BitCount = 300;

         Assert.Equal(300, ((ICANFDBusEvent)frame).BitCount);
         // BitCount is reachable as an int only through ICANFDBusEvent. Read through the classic
         // ICANBusEvent interface, it throws NotSupportedException.
         Assert.Throws<NotSupportedException>(() => ((ICANBusEvent)frame).BitCount);
      }

      /// <summary>
      /// Exposes the deserialization constructor, to feed it a layout as an older version stored it
      /// </summary>
      private class StoredCANFrame : VNETCANFrame
      {
         /// <summary>
         /// Passes the hand-built info together with a default StreamingContext straight to the
         /// frame's deserialization constructor, with no formatter involved.
         /// </summary>
         public StoredCANFrame(SerializationInfo info) : base(info, new StreamingContext()) { }
      }

      private class StoredErrorFrame : VNETCANErrorFrame
      {
         public StoredErrorFrame(SerializationInfo info) : base(info, new StreamingContext()) { }
      }

      private class StoredFDFrame : VNETCANFDFrame
      {
         public StoredFDFrame(SerializationInfo info) : base(info, new StreamingContext()) { }
      }

      /// <summary>
      /// Entries that every stored layout of every frame class holds
      /// </summary>
      private static SerializationInfo CommonEntries(object version)
      {
         // Uses the VNETCANFrame type for all frame classes, because only the info handed to the
         // constructor matters here.
         SerializationInfo info = new SerializationInfo(typeof(VNETCANFrame), new FormatterConverter());
         // A null version means no version entry at all, the oldest form of the layout.
         if (version != null)
         {
            // Holds a SerializationVersion or a System.Version, whichever form the layout under
            // test stores.
            info.AddValue("SerializationVersion", version);
         }
         info.AddValue("mEventDuration", 1000L);
         info.AddValue("mStartOfFrame", 5L);
         info.AddValue("mTime", 77ul);
         info.AddValue("mName", "Old");
         info.AddValue("mDLC", (byte)1);
         info.AddValue("mID", 0x321u);
         info.AddValue("mDataBytes", new List<byte> { 0x99 });
         info.AddValue("mBaudrate", 125000.0);
         return info;
      }

      /// <summary>
      /// Layouts that carry a System.Version store the channel as a ChannelIndex number plus a
      /// BusType int. The legacy and unversioned layouts store the whole ApplicationChannel object
      /// under mAppChannel.
      /// </summary>
      private static void AddChannel(SerializationInfo info, object version)
      {
         if (version is Version)
         {
            info.AddValue("ChannelIndex", 6u);
            info.AddValue("BusType", (int)BusType.CAN);
         }
         else
         {
            info.AddValue("mAppChannel", new ApplicationChannel(6, BusType.CAN));
         }
      }

      public static IEnumerable<object[]> OldestVersions()
      {
         // The legacy SerializationVersion 1.0.8 and a missing version key are both expected to
         // load as the oldest layout.
         yield return new object[] { SerializationVersion.MakeVersion(1, 0, 8) };
         yield return new object[] { null };
      }

      [Theory]
      [MemberData(nameof(OldestVersions))]
      public void CANFrameLoadsTheOldestLayoutWithDefaults(object version)
      {
         SerializationInfo info = CommonEntries(version);
         AddChannel(info, version);
         // In this layout mBitCount is a byte, whereas the FD frame layout below stores it as an
         // int.
         info.AddValue("mBitCount", (byte)44);
         info.AddValue("mCRC", 0x77u);
         info.AddValue("mStuffBitPositions", new List<byte> { 3 });
         info.AddValue("mIsRemoteFrame", true);
         info.AddValue("mIsRxFrame", true);

         VNETCANFrame frame = new StoredCANFrame(info);

         Assert.Equal(0x321u, frame.ID);
         Assert.Equal(new byte[] { 0x99 }, frame.DataBytes);
         Assert.Equal(new byte[] { 3 }, frame.StuffBitPositions);
         Assert.Equal(6u, frame.AppChannel.ChannelNumber);
         Assert.Equal(44, frame.BitCount);
         // The flags and timing entries absent from the oldest layout come back as defaults: all
         // three flags false, sync jump width 1, 8 BTL cycles, sample point 70, unknown channel
         // mode and an empty event type name.
         Assert.False(frame.IsSRR || frame.IsR0 || frame.IsR1);
         Assert.Equal(1, frame.SyncJumpWidth);
         Assert.Equal(8, frame.BTLCycles);
         Assert.Equal(70, frame.SamplePoint);
         Assert.Equal(CANConfigurationData.ChannelMode.kUnknowConfiguration, frame.ConfigData.GetChannelMode);
         Assert.Equal(string.Empty, frame.EventTypeName);
      }

      /// <summary>
      /// Entries of the error frame's layout 1.0.0, and with payloadBaudrate those up to 1.0.6
      /// </summary>
      private static VNETCANErrorFrame LoadErrorFrame(object version, double? payloadBaudrate)
      {
         // With a null payloadBaudrate only the 1.0.0 entries are written. The other entries are
         // added only when a payload baudrate is given.
         SerializationInfo info = CommonEntries(version);
         AddChannel(info, version);
         info.AddValue("mBitCount", (byte)30);
         info.AddValue("mFlags", (ushort)0x10);
         info.AddValue("mErrorCodeExt", (ushort)0x20);
         info.AddValue("mErrorPosition", (byte)200);
         if (payloadBaudrate.HasValue)
         {
            info.AddValue("mPayloadBaudrate", payloadBaudrate.Value);
            info.AddValue("mSamplePointArbitrationPhase", 60u);
            info.AddValue("mSamplePointDataPhase", 65u);
            info.AddValue("SyncJumpWidth", (byte)2);
            info.AddValue("BTLCycles", (byte)9);
            // Holds 400, wider than the byte mErrorPosition of 200. The 1.0.6 test expects
            // ErrorPosition to read 400, so the extended entry takes over when it is present.
            info.AddValue("mErrorPositionExt", (short)400);
            info.AddValue("StuffCount", (byte)3);
            info.AddValue("ParityBit", true);
            info.AddValue("IsISOFormat", true);
            info.AddValue("SyncJumpWidthData", (byte)4);
            info.AddValue("BTLCyclesData", (byte)11);
         }
         return new StoredErrorFrame(info);
      }

      [Theory]
      [MemberData(nameof(OldestVersions))]
      public void ErrorFrameLoadsTheOldestLayoutWithDefaults(object version)
      {
         VNETCANErrorFrame frame = LoadErrorFrame(version, null);

         Assert.Equal(0x321u, frame.ID);
         Assert.Equal(6u, frame.AppChannel.ChannelNumber);
         Assert.Equal(0x10, frame.Flags);
         Assert.Equal(200, frame.ErrorPosition);
         // An oldest error frame gets payload baudrate 0, both sample points 70, sync jump widths
         // of 1, 8 BTL cycles in both phases, and stuff count 0.
         Assert.Equal(0, frame.PayloadBaudrate);
         Assert.Equal(70u, frame.SamplePointArbitrationPhase);
         Assert.Equal(70u, frame.SamplePointPayloadPhase);
         Assert.Equal(1, frame.SyncJumpWidthArb);
         Assert.Equal(8, frame.BTLCyclesArb);
         Assert.Equal(1, frame.SyncJumpWidthData);
         Assert.Equal(8, frame.BTLCyclesData);
         Assert.Equal(0, frame.StuffCount);
         Assert.False(frame.ParityBit || frame.IsISOFormat);
         // Unlike the classic frame, whose oldest layout yields an unknown mode, the error frame
         // defaults to the classic CAN mode.
         Assert.Equal(CANConfigurationData.ChannelMode.kCANConfiguration, frame.ConfigData.GetChannelMode);
         Assert.Equal(string.Empty, frame.EventTypeName);
      }

      /// <summary>
      /// Layouts before 1.0.7 have no stored mode. A payload baudrate of 0 is expected to give the
      /// classic CAN mode, and 2000000 the unknown mode.
      /// </summary>
      [Theory]
      [InlineData(0.0, CANConfigurationData.ChannelMode.kCANConfiguration)]
      [InlineData(2000000.0, CANConfigurationData.ChannelMode.kUnknowConfiguration)]
      public void ErrorFrameBefore107InfersTheChannelModeFromThePayloadBaudrate(
         double payloadBaudrate, CANConfigurationData.ChannelMode mode)
      {
         // Passing a System.Version makes AddChannel write the ChannelIndex and BusType form of
         // the channel.
         VNETCANErrorFrame frame = LoadErrorFrame(new Version(1, 0, 6), payloadBaudrate);

         Assert.Equal(mode, frame.ConfigData.GetChannelMode);
         Assert.Equal(400, frame.ErrorPosition);
         Assert.Equal(65u, frame.SamplePointPayloadPhase);
         Assert.Equal(11, frame.BTLCyclesData);
         Assert.Equal(string.Empty, frame.EventTypeName);
      }

      [Theory]
      [MemberData(nameof(OldestVersions))]
      public void FDFrameLoadsTheOldestLayoutWithDefaults(object version)
      {
         SerializationInfo info = CommonEntries(version);
         // The FD frame's channel is always written in ChannelIndex and BusType form here,
         // whatever the version entry holds.
         info.AddValue("ChannelIndex", 6u);
         info.AddValue("BusType", (int)BusType.CAN);
         info.AddValue("mBitCount", 200);
         info.AddValue("mCRC", 0x77u);
         info.AddValue("mStuffBitPositions", new List<byte>());
         info.AddValue("mIsRxFrame", false);
         info.AddValue("mIsESI", true);
         info.AddValue("mIsEDL", true);
         info.AddValue("mIsBRS", true);
         info.AddValue("mIsSRR", false);

         VNETCANFDFrame frame = new StoredFDFrame(info);

         Assert.Equal(0x321u, frame.ID);
         Assert.Equal(6u, frame.AppChannel.ChannelNumber);
         Assert.Equal(200, frame.BitCount);
         Assert.True(frame.IsESI && frame.IsEDL && frame.IsBRS);
         Assert.Equal(70u, frame.SamplingPointArbitration);
         Assert.Equal(70u, frame.SamplingPointDataPhase);
         Assert.Equal(1, frame.SyncJumpWidthArb);
         Assert.Equal(8, frame.BTLCyclesDbr);
         Assert.Equal(0, frame.StuffCount);
         // An oldest FD frame defaults to the CAN FD mode, with 70 for both sampling points and 8
         // BTL cycles.
         Assert.Equal(CANConfigurationData.ChannelMode.kCANFDConfiguration, frame.ConfigData.GetChannelMode);
         Assert.Equal(string.Empty, frame.EventTypeName);
      }
   }
}
