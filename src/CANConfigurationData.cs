using System;

namespace Vector.CANalyzer.CAN
{
   /// <summary>
   /// Configuration information for a CAN Frame to be analyzed
   /// </summary>
   [Serializable]
   public struct CANConfigurationData 
   {
      /// <summary>
      /// Available channel configurations for CAN and CANFD frame interpretation
      /// </summary>
      public enum ChannelMode : int
      {
         /// <summary>
         /// Unknown or invalid Mode
         /// </summary>
         kUnknowConfiguration = 0x0,
         /// <summary>
         /// CAN Mode
         /// </summary>
         kCANConfiguration = 0x1,
         /// <summary>
         /// CANFD Mode
         /// </summary>
         kCANFDConfiguration = 0x2

      }

      /// <summary>
      /// A default struct has both fields zero, which matches kUnknowConfiguration.
      /// </summary>
      private ChannelMode mMode;
      private int mPersistentMode;

      /// <summary>
      /// Constructor that sets the channel mode
      /// </summary>
      /// <param name="mode">the channel mode that is used as initial mode</param>
      public CANConfigurationData(ChannelMode mode)
      {
         this.mMode = mode;

         // Persistence values equal the enum numbers 0 to 2. An undefined enum value is normalized
         // to unknown with persistence value 0.
         switch (this.mMode)
         {
            case ChannelMode.kUnknowConfiguration:
               this.mPersistentMode = 0;
               break;
            case ChannelMode.kCANConfiguration:
               this.mPersistentMode = 1;
               break;
            case ChannelMode.kCANFDConfiguration:
               this.mPersistentMode = 2;
               break;
            default:
               this.mMode = ChannelMode.kUnknowConfiguration;
               this.mPersistentMode = 0;
               break;
         }
      }

      /// <summary>
      /// Constructor that sets the channel mode
      /// </summary>
      /// <param name="persistencyValue">the channel mode that is is used as initial mode</param>
      public CANConfigurationData(int persistencyValue)
      {
         // The raw number is kept even when unrecognized. For example, 7 reads back as persistence
         // value 7 while the mode is kUnknowConfiguration.
         this.mPersistentMode = persistencyValue;
         switch (this.mPersistentMode)
         {
            case 0:
               this.mMode = ChannelMode.kUnknowConfiguration;
               break;
            case 1:
               this.mMode = ChannelMode.kCANConfiguration;
               break;
            case 2:
               this.mMode = ChannelMode.kCANFDConfiguration;
               break;
            default:
               this.mMode = ChannelMode.kUnknowConfiguration;
               break;
         }
      }

	  /// <summary>
      /// Gets the channel mode to be used for frame interpretation
	  /// </summary>
      public ChannelMode GetChannelMode
      {
         get { return this.mMode; }
      }

	  /// <summary>
      /// Gets the channel mode to be used in persistence data for frame interpretation
	  /// </summary>
      public int GetChannelModePersistenceValue
      {
         get { return this.mPersistentMode; }
      }
   }
}
