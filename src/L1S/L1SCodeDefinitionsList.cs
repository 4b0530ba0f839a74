/*
 * Loads code tables from every *.l1s_codes file in a folder into one dictionary. It maps a table
 * name to a map from code text to display text. The constructor calls Load once per file, and all
 * files share this dictionary, so a table name may appear only once across the whole folder.
 * Within a file, a row whose first column is "*" opens a table, and the rows after it with an
 * empty first column fill that table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FenneVan.L1S
{
    /// <summary>
    /// コード定義のリストです。
    /// </summary>
    public class L1SCodeDefinitionsList:Dictionary<string, Dictionary<string, string>>
    {
        /// <summary>
        /// 指定したフォルダからコード定義ファイルを読み込みます。
        /// </summary>
        /// <param name="DeinitionFolderPath">フィールド定義フォルダ</param>
        public L1SCodeDefinitionsList(string DeinitionFolderPath)
        {
            // Files are loaded in the order Directory.GetFiles returns them, so a duplicate table
            // name fails on whichever file comes second.
            foreach (string FileName in Directory.GetFiles(DeinitionFolderPath, "*.l1s_codes")){
                this.Load(FileName);
            }
        }
        /// <summary>
        /// コード定義ファイルを読み込みます。
        /// </summary>
        /// <param name="FileName"></param>
        /// <exception cref="ApplicationException"></exception>
        public void Load(string FileName)
        {
            // The current table is local to each call, so value rows at the top of a file never
            // attach to a table opened in an earlier file.
            Dictionary<string, string> CodeDefinition = null;
            using (var fs = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var tp = new Microsoft.VisualBasic.FileIO.TextFieldParser(fs, Encoding.GetEncoding("sjis")))
            {
                tp.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                // Unlike a plain Split, TextFieldParser honours quoted fields, so a display text
                // may contain commas if it is quoted.
                tp.SetDelimiters(",");
                while (!tp.EndOfData)
                {
                    string[] Data = tp.ReadFields();
                    if (Data.Length == 0)
                    {
                        continue;
                    }
                    // Rows that match none of the three shapes are skipped without error, such as
                    // "*" with no name or a value row with fewer than three columns.
                    string FirstLetter = Data[0].Trim();
                    if (FirstLetter.Length > 0 && FirstLetter[0] == ';')
                    {// コメント行は無視する
                        continue;
                    }
                    else if (FirstLetter == "*" && Data.Length >= 2)
                    {// *定義名 .... 定義リストの開始
                        Data[1] = Data[1].Trim();
                        if(this.ContainsKey(Data[1]))
                        {
                            throw new ApplicationException("コード定義の読込みでエラーが発生しました。\n定義名 \"" + Data[1] + "\" は重複しています。");
                        }
                        CodeDefinition = new Dictionary<string, string>();
                        Add(Data[1], CodeDefinition);
                    }
                    else if (FirstLetter == "" && Data.Length >= 3)
                    {
                        // 定義の具体値
                        Data[1] = Data[1].Trim();
                        // Example: the row ",1,Normal" after "*,Status" stores Status["1"] =
                        // "Normal". Keys are kept as text, so "01" and "1" are different codes.
                        Data[2] = Data[2].Trim();
                        if(Data[1].Length == 0)
                            continue;
                        if (CodeDefinition == null)
                        {
                            throw new ApplicationException("コード定義の読込みでエラーが発生しました。\n定義 \"" + Data[1] + "=" + Data[2] + "\" の前に定義名がありません。");
                        }
                        if (CodeDefinition.ContainsKey(Data[1]))
                        {
                            throw new ApplicationException("コード定義の読込みでエラーが発生しました。\n定義 \"" + Data[1] + "=" + Data[2] + "\" は重複しています。");
                        }
                        CodeDefinition.Add(Data[1], Data[2]);
                    }
                }
            }
        }
    }
}
