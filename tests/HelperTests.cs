/*
 * Exercises the static helpers. It covers the bit-31 marker of extended CAN ids, splitting a GMLan
 * id into priority, parameter id and source, and the range limits and setters of those fields. It
 * also checks how CANConfigurationData maps modes to stored integers, and how VersionHelper reads
 * a type's Versionable attribute.
 */
using System;
using Xunit;

namespace Vector.CANalyzer.CAN.Tests
{
   /// <summary>
   /// Tests of the CAN id, GMLan id, channel configuration and version helpers
   /// </summary>
   public class HelperTests
   {
      [Fact]
      public void CANIdMarksExtendedIdsByBit31()
      {
         Assert.True(CANId.IsXtd(0x80000123));
         // 0x1FFFFFFF is the largest raw extended id and has bit 31 clear, so it does not count as
         // marked.
         Assert.False(CANId.IsXtd(CANId.IdXtdMax));
         Assert.Equal(0x80000123u, CANId.Id2Xtd(0x123));
         Assert.Equal(0x123u, CANId.Xtd2Id(0x80000123));
         Assert.Equal(0x7FFu, CANId.IdMax);
         Assert.Equal(0x1FFFFFFFu, CANId.IdXtdMax);
      }

      /// <summary>
      /// Both ids give the same fields, so bit 31 is ignored. The expected values fit priority in
      /// bits 26–28, parameter id in bits 13–25 and source in bits 0–7: 0x0C482010 &gt;&gt; 26 is
      /// 3, (&gt;&gt; 13) &amp; 0x1FFF is 0x241, and the low byte is 0x10.
      /// </summary>
      [Theory]
      [InlineData(0x0C482010u)]
      [InlineData(0x8C482010u)]
      public void GMLanIdSplitsIntoPriorityPIDAndSource(uint id)
      {
         Assert.Equal(3u, GMLanIdentifier.GetPriorityFromId(id));
         Assert.Equal(0x241u, GMLanIdentifier.GetPIDFromId(id));
         Assert.Equal(0x10u, GMLanIdentifier.GetSourceFromId(id));
      }

      [Fact]
      public void GMLanMaximaBoundTheRangeChecks()
      {
         Assert.Equal(0xFFu, GMLanIdentifier.GetMaxSource());
         Assert.Equal(7u, GMLanIdentifier.GetMaxPrio());
         Assert.Equal(0x1FFFu, GMLanIdentifier.GetMaxParmID());
         Assert.True(GMLanIdentifier.IsValidSource(0xFF));
         Assert.False(GMLanIdentifier.IsValidSource(0x100));
         Assert.True(GMLanIdentifier.IsValidPriority(7));
         Assert.False(GMLanIdentifier.IsValidPriority(8));
      }

      [Fact]
      public void GMLanSettersTruncateAndKeepOtherBits()
      {
         uint id = 0x8C482010;
         // 0x1FF is cut to its low byte 0xFF, and the rest of the id stays unchanged.
         GMLanIdentifier.SetSource(ref id, 0x1FF);
         Assert.Equal(0x8C4820FFu, id);

         // 9 keeps only its low three bits, giving 1. The top byte changes from 0x8C to 0x84 while
         // bit 31 and the lower fields stay.
         GMLanIdentifier.SetPriority(ref id, 9);
         Assert.Equal(0x844820FFu, id);
         Assert.Equal(1u, GMLanIdentifier.GetPriorityFromId(id));
      }

      [Fact]
      public void ConfigurationDataMapsModesAndPersistenceValues()
      {
         CANConfigurationData fd = new CANConfigurationData(CANConfigurationData.ChannelMode.kCANFDConfiguration);
         Assert.Equal(CANConfigurationData.ChannelMode.kCANFDConfiguration, fd.GetChannelMode);
         Assert.Equal(2, fd.GetChannelModePersistenceValue);

         // An enum value outside the defined modes becomes unknown and persists as 0.
         CANConfigurationData undefinedMode = new CANConfigurationData((CANConfigurationData.ChannelMode)5);
         Assert.Equal(CANConfigurationData.ChannelMode.kUnknowConfiguration, undefinedMode.GetChannelMode);
         Assert.Equal(0, undefinedMode.GetChannelModePersistenceValue);

         CANConfigurationData stored = new CANConfigurationData(1);
         Assert.Equal(CANConfigurationData.ChannelMode.kCANConfiguration, stored.GetChannelMode);

         // An unrecognized stored integer becomes the unknown mode but keeps 7 as its persistence
         // value.
         CANConfigurationData unrecognized = new CANConfigurationData(7);
         Assert.Equal(CANConfigurationData.ChannelMode.kUnknowConfiguration, unrecognized.GetChannelMode);
         Assert.Equal(7, unrecognized.GetChannelModePersistenceValue);
      }

      [Fact]
      public void VersionHelperReadsTheVersionableAttribute()
      {
         Version version;
         Assert.True(VersionHelper.CheckForVersionableComponent(typeof(VNETCANErrorFrame), out version));
         Assert.Equal(new Version(1, 0, 8), version);

         // A type without the attribute returns false and a 0.0.0 version rather than null.
         Assert.False(VersionHelper.CheckForVersionableComponent(typeof(string), out version));
         Assert.Equal(new Version(0, 0, 0), version);
      }
   }
}
