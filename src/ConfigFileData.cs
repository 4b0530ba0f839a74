/*
 * Turns one text line of a config file into a ConfigFileData record with a two-part description, a
 * class byte, an ID byte and a payload of bytes. There are two line formats: a comma-separated
 * target format and a colon-separated format that also carries a command length. Both return null
 * for lines starting with ';' or with too few fields, and both read each byte field as hexadecimal
 * through GetConfigByte.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace FenneVan
{
    public class ConfigFileData
    {
        public string Desc1;
        public string Desc2;
        public byte Class;
        public byte ID;
        public byte[] Payload;
        public int CommandLength;
        /// <summary>
        /// Joins the two parts, so "Reset" and "soft" give "Reset(soft)", while an empty Desc2
        /// gives just Desc1.
        /// </summary>
        public string Description
        {
            get
            {
                if (Desc2.Length == 0)
                    return Desc1;
                else
                    return Desc1 + "(" + Desc2 + ")";
            }
        }

        /// <summary>
        /// Fields after the ID become payload bytes, and blank ones are skipped, so a trailing
        /// comma adds nothing. CommandLength is left at 0 here.
        /// </summary>
        public static ConfigFileData CreateFromTargetConfigFile(string Line)
        {
            string[] stk = Line.Split(',');
            if (stk.Length < 4)
                return null;

            if (stk[0].Trim().StartsWith(";", StringComparison.Ordinal))
                return null;

            ConfigFileData FileData = new ConfigFileData();
            FileData.Desc1 = stk[0].Trim();
            FileData.Desc2 = stk[1].Trim();
            FileData.Class = GetConfigByte(stk[2]);
            FileData.ID = GetConfigByte(stk[3]);

            List<byte> c = new List<byte>();
            for (int i = 4; i < stk.Length; i++)
            {
                stk[i] = stk[i].Trim();
                if (stk[i].Length > 0)
                {
                    c.Add(GetConfigByte(stk[i]));
                }
            }

            FileData.Payload = c.ToArray();
            return FileData;
        }

        public static ConfigFileData CreateFromConfigFile(string Line)
        {
            if (Line.TrimStart().StartsWith(";", StringComparison.Ordinal))
                return null;
            // A line is accepted only with exactly three colon parts: a name, a decimal command
            // length, and space-separated hex bytes that start with the class and the ID.
            string[] stk = Line.Split(':');
            if (stk.Length != 3)
                return null;

            ConfigFileData FileData = new ConfigFileData();
            FileData.Desc1 = stk[0];
            FileData.Desc2 = "";

            FileData.CommandLength = int.Parse(stk[1]);

            string[] stk2 = stk[2].Split(' ');
            if (stk2.Length < 2)
                return null;

            FileData.Class = GetConfigByte(stk2[0]);
            FileData.ID = GetConfigByte(stk2[1]);

            List<byte> c = new List<byte>();

            for (int i = 2; i < stk2.Length; i++)
            {
                c.Add(GetConfigByte(stk2[i]));
            }

            FileData.Payload = c.ToArray();
            return FileData;
        }

        /// <summary>
        /// Takes the value with or without a "0x" prefix, so "0x1F" and "1F" both give 31.
        /// </summary>
        static byte GetConfigByte(string value)
        {
            value = value.Trim();
            if (value.StartsWith("0x", StringComparison.Ordinal))
                value = value.Substring(2);
            return byte.Parse(value, NumberStyles.HexNumber);
        }
    }
}
