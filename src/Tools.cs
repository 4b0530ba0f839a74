/*
 * Static helpers for coordinates, text and Windows Forms: converting NMEA positions to degrees,
 * quoting and splitting delimited text, computing an IPv4 broadcast address, and reaching
 * non-public Forms members through reflection or WM_SETREDRAW to set icons, enable double
 * buffering and pause redrawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;

namespace FenneVan
{
  public static class Tools
  {
    /// <summary>
    /// Turns NMEA DDMM.MMM or DDDMM.MMM into decimal degrees. For example, "3539.1234" gives 35 +
    /// 39.1234/60 = 35.65206. The input is parsed with the invariant culture.
    /// </summary>
    public static double NmeaDmsToDeg(string NmeaDms)
    {
      //緯度:DDMM.MMM経度:DDDMM.MMM
      string[] DmsSplit = NmeaDms.Split('.');
      if (!int.TryParse(DmsSplit[0], out _))
      {
        Console.WriteLine(NmeaDms);
      }
      // Integer division by 100 drops the minutes, so "13923.5" splits to "13923" and gives 139
      // degrees; the minutes are then the whole value less Deg*100.
      int Deg = (int.Parse(DmsSplit[0]) / 100);
      // NMEA numbers always use '.', whatever the machine's culture.
      double Min = (double.Parse(NmeaDms, System.Globalization.CultureInfo.InvariantCulture) - (Deg*100)) / 60;
      return Deg + Min;
    }

    public const int WM_SETREDRAW = 0xB;
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

    public static void SetIconForAllForms(Icon icon)
    {
      typeof(Form).GetField("defaultIcon", BindingFlags.Static | BindingFlags.NonPublic)
        .SetValue(null, icon);
    }

    public static void SetDoubleBufferedControl(Control control)
    {
      // DoubleBuffered is a protected property, so it is set through reflection on the control's
      // runtime type.
      control.GetType().InvokeMember("DoubleBuffered",
        BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.SetProperty, null, control, new object[] { true });
    }

    public static string CreateDelimiteredString(string[] Values, char Delimiter)
    {
      string Text = "";
      bool First = true;
      foreach (string Value in Values)
      {
        if (!First) { Text += Delimiter; }
        First = false;
        // A value that contains the delimiter, a double quote or a newline is wrapped in quotes
        // with inner quotes doubled, so with ',' the value a"b becomes "a""b". An empty array
        // gives an empty string.
        if (Value.IndexOfAny(new char[] { Delimiter, '\u0022', '\n' }) != -1)
        {
          Text += "\"" + Value.Replace("\"", "\"\"") + "\"";
        }
        else
        {
          Text += Value;
        }
      }
      return Text;
    }

    /// <summary>
    /// 区切り文字で区切られたテキストを、行ごとのフィールド配列に分解する。
    /// </summary>
    /// <param name="Value"></param>
    /// <param name="Delimiter"></param>
    /// <returns></returns>
    public static List<string[]> ParseDelimiteredString(string Value, char Delimiter)
    {
      List<string[]> List = new List<string[]>();
      // TextFieldParser reads from a stream here, so the text is first encoded as UTF-8 bytes and
      // decoded with the same encoding.
      using (MemoryStream ms = new MemoryStream(UTF8Encoding.UTF8.GetBytes(Value)))
      using (TextFieldParser parser = new TextFieldParser(ms, Encoding.UTF8))
      {
        parser.TextFieldType = FieldType.Delimited;
        parser.SetDelimiters(new string(Delimiter,1));
        while (parser.EndOfData == false)
        {
          List.Add(parser.ReadFields());
        }
      }
      return List;
    }

    public static IPAddress GetBroadcastAddress(IPAddress adrs, IPAddress mask)
    {
      uint ipAddress = BitConverter.ToUInt32(adrs.GetAddressBytes(), 0);
      uint ipMaskV4 = BitConverter.ToUInt32(mask.GetAddressBytes(), 0);
      return new IPAddress(ipAddress | ~ipMaskV4);
    }

    public static void BeginUpdate(Control control)
    {
      // wParam 0 turns redrawing off; each call needs a matching EndUpdate, which turns it back on
      // with 1 and repaints at once.
      SendMessage(control.Handle, Tools.WM_SETREDRAW, 0, 0);
    }
    public static void EndUpdate(Control control)
    {
      SendMessage(control.Handle, Tools.WM_SETREDRAW, 1, 0);
      control.Refresh();
    }
  }
}
