/*
 * Command-line demo of frame persistence. It parses a file path, a hex CAN id and optional hex
 * data bytes, and fills a classic CAN frame, a CAN FD frame and an error frame with the same id,
 * DLC and data. It writes all three with one BinaryFormatter into a single file, then reads them
 * back and prints each one. The three objects lie back to back in the stream, so the reading side
 * must deserialize them in the order they were written and cast each one to the matching type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace Vector.CANalyzer.CAN.Example
{
   /// <summary>
   /// Example caller: builds a CAN, a CAN FD and a CAN error frame from an id and data bytes,
   /// saves them to a file, loads them back and prints them
   /// </summary>
   public static class Program
   {
      public static int Main(string[] args)
      {
         uint id = 0;
         List<byte> data = new List<byte>();
         // args[0] is the output file and args[1] the id. HexNumber accepts bare hex digits with
         // no 0x prefix, so an extended id is passed as, for example, 8C482010, with bit 31 set.
         bool valid = args.Length >= 2 &&
            uint.TryParse(args[1], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out id);
         // Stops at the first byte that fails to parse. The zero that TryParse leaves in value is
         // still added, but the usage branch below then ends the run.
         for (int i = 2; valid && i < args.Length; i++)
         {
            byte value;
            valid = byte.TryParse(args[i], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value);
            data.Add(value);
         }
         if (!valid)
         {
            Console.Error.WriteLine("usage: dotnet run --project example -- FILE ID [BYTE...]  (ID and bytes in hex)");
            return 1;
         }

         ApplicationChannel channel = new ApplicationChannel(1, BusType.CAN);
         CANConfigurationData canMode = new CANConfigurationData(CANConfigurationData.ChannelMode.kCANConfiguration);
         // DLC is the count of bytes given. The bytes themselves are appended to every frame by
         // the loop below.
         VNETCANFrame canFrame = new VNETCANFrame { ID = id, DLC = (byte)data.Count, AppChannel = channel, ConfigData = canMode };
         VNETCANFDFrame fdFrame = new VNETCANFDFrame { ID = id, DLC = (byte)data.Count, AppChannel = channel };
         VNETCANErrorFrame errorFrame = new VNETCANErrorFrame { ID = id, DLC = (byte)data.Count, AppChannel = channel, ConfigData = canMode };
         foreach (byte value in data)
         {
            canFrame.AddDataByte(value);
            fdFrame.AddDataByte(value);
            errorFrame.AddDataByte(value);
         }

         BinaryFormatter formatter = new BinaryFormatter();
         using (FileStream file = File.Create(args[0]))
         {
            formatter.Serialize(file, canFrame);
            formatter.Serialize(file, fdFrame);
            formatter.Serialize(file, errorFrame);
         }

         using (FileStream file = File.OpenRead(args[0]))
         {
            VNETCANFrame loadedCan = (VNETCANFrame)formatter.Deserialize(file);
            Print(loadedCan, loadedCan.ID, loadedCan.DLC, loadedCan.DataBytes);
            VNETCANFDFrame loadedFD = (VNETCANFDFrame)formatter.Deserialize(file);
            Print(loadedFD, loadedFD.ID, loadedFD.DLC, loadedFD.DataBytes);
            VNETCANErrorFrame loadedError = (VNETCANErrorFrame)formatter.Deserialize(file);
            Print(loadedError, loadedError.ID, loadedError.DLC, loadedError.DataBytes);
         }
         return 0;
      }

      private static void Print(ICANBusEvent frame, uint id, byte dlc, IList<byte> dataBytes)
      {
         // Id, DLC and data come from the caller's typed frame. Through ICANBusEvent only the
         // runtime type name, AppChannel and ConfigData are read.
         string line = string.Format("{0}: id {1:X8} {2}, DLC {3}, data [{4}], channel {5}, mode {6}",
            frame.GetType().Name, id, CANId.IsXtd(id) ? "extended" : "standard", dlc,
            string.Join(" ", dataBytes.Select(b => b.ToString("X2"))),
            frame.AppChannel.ChannelNumber, frame.ConfigData.GetChannelMode);
         // The GMLan breakdown is added only for extended ids. For 8C482010 it prints priority 3,
         // PID 241 and source 10, the values the helper tests expect for that id.
         if (CANId.IsXtd(id))
         {
            line += string.Format(", GMLan priority {0}, PID {1:X}, source {2:X}",
               GMLanIdentifier.GetPriorityFromId(id), GMLanIdentifier.GetPIDFromId(id),
               GMLanIdentifier.GetSourceFromId(id));
         }
         Console.WriteLine(line);
      }
   }
}
