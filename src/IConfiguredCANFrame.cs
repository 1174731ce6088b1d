/*
 * Declares a configured CAN frame event with settable channel, ID, flags, source ID and priority,
 * and read-only database details.
 */
namespace Vector.CANalyzer.CAN
{
  public interface IConfiguredCANFrame : IConfiguredEvent 
  {
    uint ChannelNumber {get; set; }
    uint ID { get; set; }
    uint DataFieldFlags { get; set; }
    uint DirFlags { get; set; }
    string DatabaseName { get; }
    string SendNode { get; }
    string Name { get; }
    int DLC { get; }
    uint SourceID { get; set; }
    uint Priority { get; set; }

    bool HasDBConnection { get;}
    void ResetDataField();
  }
}
