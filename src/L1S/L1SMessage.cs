/*
 * Holds one raw frame and its decoded fields, using folder-wide tables kept in static properties.
 * Initialize must run before any frame is constructed. It loads code tables, then field layouts,
 * then the match keys that depend on those layouts. The constructor picks a layout through the
 * match keys, then extracts each field's value and turns it into display text through the named
 * code table.
 */
using System;

namespace FenneVan.L1S
{
    /// <summary>
    /// 適切な分解ルールで分解される前のメッセージ
    /// </summary>
    public class L1SMessage
    {
        /// <summary>
        /// コードとそれに対応する文字列の定義一覧
        /// </summary>
        public static L1SCodeDefinitionsList CodesDefinitionList { get; private set; }
        /// <summary>
        /// フィールド定義の一覧
        /// </summary>
        public static L1SFieldsDefinitionsList FieldsDefinitionList { get; private set; }
        /// <summary>
        /// フィールド定義を判別する、一致キーの一覧
        /// </summary>
        public static L1SMatchKeyList MatchKeyList { get; private set; }

        /// <summary>
        /// Calling this again replaces all three tables for frames built afterwards. Frames already
        /// built keep the values and descriptions they decoded.
        /// </summary>
        public static void Initialize(string DefinitionFolderPath)
        {
            CodesDefinitionList = new L1SCodeDefinitionsList(DefinitionFolderPath);
            FieldsDefinitionList = new L1SFieldsDefinitionsList(DefinitionFolderPath);
            MatchKeyList = new L1SMatchKeyList(FieldsDefinitionList, DefinitionFolderPath);
        }

        /// <summary>
        /// このフレームの元となるデータ
        /// </summary>
        public byte[] Message { get; private set; }

        /// <summary>
        /// 分解に利用するフィールド定義名
        /// </summary>
        public L1SFieldsDefinitions FieldsDefinitionToParse { get; private set; }
        /// <summary>
        /// Items and Descriptions stay null when no match key fits the frame, so check
        /// IsSupportedFormat first.
        /// </summary>
        public ulong[] Items { get; private set; }
        public string[] Descriptions { get; private set; }

        public L1SMessage(byte[] Message)
        {
            this.Message = Message;
            this.FieldsDefinitionToParse = MatchKeyList.GetFieldsDefinitionName(Message);
            if (FieldsDefinitionToParse == null)
                return;
            this.Items = new ulong[FieldsDefinitionToParse.Count];
            this.Descriptions = new string[FieldsDefinitionToParse.Count];
            for (int i = 0; i < this.Items.Length;i++)
            {
                // The value must be stored before the description, because GetFieldDescription
                // reads Items at the same index.
                this.Items[i] = GetFieldValue(i);
                this.Descriptions[i] = GetFieldDescription(i);
            }
        }
        /// <summary>
        /// このメッセージフレームにおける指定した行のフィールドにおける数値を求めます。
        /// </summary>
        /// <param name="Index">行番号（零はじまり）</param>
        /// <returns></returns>
        private ulong GetFieldValue(int Index)
        {
            if (FieldsDefinitionToParse == null)
                throw new ApplicationException("不明なデータ・フォーマットです。");
            L1SFields Field = FieldsDefinitionToParse[Index];
            return GetFieldValue(Field.StartBit, Field.BitLength);
        }
        /// <summary>
        /// このメッセージフレームにおける指定した任意のビット位置から
        /// 指定した任意のビット長のフィールドにおける数値を求めます。
        /// </summary>
        /// <param name="StartBit"></param>
        /// <param name="BitLength"></param>
        /// <returns></returns>
        public ulong GetFieldValue(int StartBit, int BitLength)
        {
            // StartBit counts from 1, and bit 1 is the top bit of byte 0. Example: StartBit 1,
            // BitLength 4 and a first byte of 0xA0 read bits 1,0,1,0. BitMask starts at 8, so
            // RetVal is 8|2 = 10. Lengths of 1 to 64 fit the ulong result, and a field reaching
            // past the end of Message throws IndexOutOfRangeException.
            ulong RetVal = 0;
            ulong BitMask = 1UL << (BitLength - 1);
            int UBiZ = StartBit - 1;
            for (int i = UBiZ; i < BitLength + UBiZ; i++)
            {
                int p = i / 8;
                int BZ = i % 8;

                if ((Message[p] & (0x80 >> BZ)) > 0)
                {
                    RetVal |= (BitMask >> i - UBiZ);
                }
            }
            return RetVal;

        }
        /// <summary>
        /// このメッセージフレームにおける指定した行のフィールドにおける値に対する
        /// Descriptionに移るコード定義を取得します。
        /// </summary>
        /// <param name="Index">行番号（零はじまり）</param>
        /// <returns></returns>
        private string GetFieldDescription(int Index)
        {
            if (FieldsDefinitionToParse == null)
                throw new ApplicationException("不明なデータ・フォーマットです。");
            string CodesName = FieldsDefinitionToParse[Index].CodeDefinition;
            // The lookup key is the value's decimal text, which matches how code tables store
            // their keys. If the field has no table, the table is missing or the code is absent,
            // the decimal text itself is returned.
            string RetVal = Items[Index].ToString();
            if (CodesName == "")
                return RetVal;
            if (!CodesDefinitionList.ContainsKey(CodesName))
                return RetVal;
            if (!CodesDefinitionList[CodesName].ContainsKey(Items[Index].ToString()))
                return RetVal;
            return CodesDefinitionList[CodesName][Items[Index].ToString()];
        }
        /// <summary>
        /// 分解ルールにおける定義があり、解析ができたかどうかを示します。
        /// </summary>
        public bool IsSupportedFormat { get { return FieldsDefinitionToParse != null; } }
        /// <summary>
        /// 文字列表現
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string RetVal = "";
            // A message that no match key fits has no fields, so its text is empty.
            if (!IsSupportedFormat)
                return RetVal;
            // Each line reads like "1:4 Kind(kind) = 10 = text" and ends with CR LF.
            for (int i = 0; i < FieldsDefinitionToParse.Count; i++)
            {
                RetVal += FieldsDefinitionToParse[i].ToString() + " = ";
                RetVal += Items[i].ToString() + " = " + Descriptions[i] + "\r\n";
            }
            return RetVal;
        }
    }
}
