/*
 * Declares a configured event with a read-only integer event type and a settable channel.
 */
namespace Vector.CANalyzer.CAN
{
  public interface IConfiguredEventType : IConfiguredEvent 
  {
    uint ChannelNumber { get; set;}
    int EventType { get; }
  }
}
