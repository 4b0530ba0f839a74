/*
 * Reads frame layouts from *.l1s_fields files. Each file becomes a list of fields, and the
 * folder-wide dictionary keys each list by its file name without extension. Each data row gives a
 * field's start bit, bit length, program name and label, plus an optional value label and code
 * table name. L1SMessage later uses these to cut values out of a byte array and look up their
 * display text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FenneVan.L1S
{
    public class L1SFieldsDefinitionsList : Dictionary<string, L1SFieldsDefinitions>
    {
        public L1SFieldsDefinitionsList(string DefinitionFolderPath)
        {
            foreach (string FileName in Directory.GetFiles(DefinitionFolderPath, "*.l1s_fields"))
            {
                // This key is the name that match-key files use in their first column, e.g.
                // "frameA.l1s_fields" is found as "frameA".
                Add(Path.GetFileNameWithoutExtension(FileName), new L1SFieldsDefinitions(FileName));
            }
        }
    }
    /// <summary>
    /// フィールド定義ファイル(*.l1s_fields)一つ分を格納します。
    /// </summary>
    public class L1SFieldsDefinitions : List<L1SFields>
    {
        /// <summary>
        /// 空のフィールド定義を作成します。
        /// </summary>
        public L1SFieldsDefinitions() { }
        /// <summary>
        /// 指定したファイルを読み込みます。
        /// </summary>
        /// <param name="FileName"></param>
        public L1SFieldsDefinitions(string FileName)
        {
            this.Load(FileName);
        }
        /// <summary>
        /// フィールド定義ファイルを読み込みます。
        /// </summary>
        /// <param name="FileName"></param>
        public void Load(string FileName)
        {
            using (var fs = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var sr = new StreamReader(fs, Encoding.GetEncoding("sjis")))
            {
                while (sr.Peek() >= 0)
                {
                    // This is a plain Split with no quote handling, so no column may contain a
                    // comma.
                    string[] Data = sr.ReadLine().Split(',');
                    if (Data.Length == 0)
                    {
                        continue;
                    }
                    string FirstLetter = Data[0].Trim();
                    if (FirstLetter.Length > 0 && FirstLetter[0] == ';')
                    {// コメント行は無視する
                        continue;
                    }
                    else if (Data.Length >= 4)
                    {
                        L1SFields Field = new L1SFields();
                        // int.Parse accepts surrounding spaces but throws FormatException on any
                        // other non-numeric start bit or length, which aborts the whole load.
                        Field.StartBit = int.Parse(Data[0]);
                        Field.BitLength = int.Parse(Data[1]);
                        Field.ParamName = Data[2].Trim();
                        Field.Description1 = Data[3].Trim();
                        // The fifth and sixth columns are optional. The sixth names a table in
                        // L1SCodeDefinitionsList, and an empty value there means the raw number is
                        // shown.
                        if (Data.Length >= 5)
                            Field.Description2 = Data[4].Trim();
                        if (Data.Length >= 6)
                            Field.CodeDefinition = Data[5].Trim();
                        Add(Field);
                    }
                }
            }
        }
    }
    /// <summary>
    /// フレームのフォーマットの一行分を格納します。
    /// </summary>
    public class L1SFields
    {
        /// <summary>
        /// フィールドの先頭位置（インデックス）
        /// </summary>
        public int StartBit;
        /// <summary>
        /// フィールドのサイズ（ビット単位）
        /// </summary>
        public int BitLength;
        /// <summary>
        /// プログラム用のフィールド名
        /// </summary>
        public string ParamName = "";
        /// <summary>
        /// フィールドの日本語の名前
        /// </summary>
        public string Description1 = "";
        /// <summary>
        /// 値に対応する日本語名（省略可）
        /// </summary>
        public string Description2 = "";
        /// <summary>
        /// 値に対応するコード定義名（省略可）
        /// </summary>
        public string CodeDefinition = "";
        /// <summary>
        /// [開始位置:サイズ 日本語名(ParamName)]
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Example: StartBit 1, BitLength 4, Description1 "Kind", Description2 "" and ParamName
            // "kind" give "1:4 Kind(kind)". A non-empty Description2 adds "_" and its text after
            // Description1.
            string RetVal = StartBit.ToString() + ":" + BitLength.ToString() + " " + Description1;
            if (Description2.Length > 0)
                RetVal += "_" + Description2;
            RetVal += "(" + ParamName + ")";
            return RetVal;
        }
    }
}
