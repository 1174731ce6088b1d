using System;

namespace Vector.CANalyzer.CAN
{
  public interface ICANApplication 
  {
    ICANFilterBlockHook CreateCANFilterBlockHook(IRuntimeComponent client);
    IGMLanUtils GMLanUtils { get; }
    /// <summary>
    /// Takes the channel as uint, while IGMLanUtils.IsGMLan takes UInt16.
    /// </summary>
    ICANNetworkInfo GetCanNetworkInfo(uint channel);
    event EventHandler CANHardwareCfgChanged;
  }

 

  /// <summary>
  /// Represents the CAN FilterBlock - specific hook 
  /// </summary>
  public interface ICANFilterBlockHook : IFilteringRuntimeHook, IDisposable
  {
     uint  SchemaType {get;}
  }


  public interface ICANNetworkInfo
  {
    uint Channel { get; }
    /// <summary>
    /// Arbitration-phase values. The FD payload values are separate methods and apply when
    /// IsBitRateSwitchActive is true.
    /// </summary>
    ulong GetBaudrate();
    ulong GetBitTimeNS();

      /// <summary>
      /// Returns the Baudrate of the payload
      /// </summary>
      /// <returns>Baudrate</returns>
    ulong GetBaudratePayloadCanFd();

      /// <summary>
      /// Returns the bit time of the payload
      /// </summary>
      /// <returns>Bittime</returns>
    ulong GetBitTimePayloadCanFdNS();
    bool IsBitRateSwitchActive();
    bool IsCANFDActive();
  }
  public interface IGMLanUtils
  {
    bool IsGMLan(UInt16 channel);
  }
}
