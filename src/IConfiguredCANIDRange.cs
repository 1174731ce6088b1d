/*
 * Declares a configured CAN ID range event; through this interface, ID1 and ID2 change only by
 * SetIDRange.
 */
namespace Vector.CANalyzer.CAN
{
   public interface IConfiguredCANIDRange : IConfiguredEvent 
   {
    uint ChannelNumber {get; set; }
    uint DirFlags {get; set; }
    uint ID1 {get; }
    uint ID2 {get; }
    uint DataFieldFlags {get; set; }
    void SetIDRange(uint id1, uint id2);
    void ResetDataField();

  }
}
