using System;

/////////////////////////////////////////////////////////////////////
// ------------------<BusTypes.cs>------------------------------  //
/////////////////////////////////////////////////////////////////////
//
// Bus independent types
//  - bus type and application channel of an event
//  - base interfaces of the bus events, configured events and hooks
//
/////////////////////////////////////////////////////////////////////
namespace Vector.CANalyzer
{
   /// <summary>
   /// Bus systems of an application channel
   /// </summary>
   public enum BusType : int
   {
      /// <summary>
      /// CAN bus
      /// </summary>
      CAN
   }

   /// <summary>
   /// Channel of the application on which an event occurs
   /// </summary>
   [Serializable]
   public class ApplicationChannel
   {
      private uint mChannelNumber;
      private BusType mBusType;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="channelNumber">channel number</param>
      /// <param name="busType">bus type of the channel</param>
      public ApplicationChannel(uint channelNumber, BusType busType)
      {
         this.mChannelNumber = channelNumber;
         this.mBusType = busType;
      }

      /// <summary>
      /// Gets the channel number
      /// </summary>
      public uint ChannelNumber
      {
         get { return this.mChannelNumber; }
      }

      /// <summary>
      /// Gets the bus type
      /// </summary>
      public BusType BusType
      {
         get { return this.mBusType; }
      }
   }

   /// <summary>
   /// Interface for a runtime event on a bus
   /// </summary>
   public interface IBusEvent
   {
      /// <summary>
      /// Name of the event
      /// </summary>
      string Name { get; }

      /// <summary>
      /// Application channel of the event
      /// </summary>
      ApplicationChannel AppChannel { get; }

      /// <summary>
      /// Baudrate of the bus
      /// </summary>
      double Baudrate { get; }

      /// <summary>
      /// Event time in nanoseconds
      /// </summary>
      ulong Time { get; }
   }

   /// <summary>
   /// Base interface of a configured event
   /// </summary>
   public interface IConfiguredEvent
   {
   }

   /// <summary>
   /// Base interface of a runtime component
   /// </summary>
   public interface IRuntimeComponent
   {
   }

   /// <summary>
   /// Base interface of a filtering runtime hook
   /// </summary>
   public interface IFilteringRuntimeHook
   {
   }
}
