/*
 * Decides which field layout describes a raw frame. Each row of every *.l1s_matches file names a
 * layout and lists expected values for its leading fields. The row is turned into a bit mask and
 * an expected bit pattern over the first bytes of a frame. GetFieldsDefinitionName tries the keys
 * in load order and returns the layout of the first one whose masked bytes equal its pattern. The
 * layouts must already be loaded, since each row is resolved against them while reading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace FenneVan.L1S
{
    /// <summary>
    /// フィールド定義と一致キーのコレクションです。
    /// </summary>
    public class L1SMatchKeyList : List<L1SMatchKey>
    {
        /// <summary>
        /// 一致キーの読み込みで参照するフィールド定義の一覧
        /// </summary>
        private L1SFieldsDefinitionsList Fields;

        /// <summary>
        /// フィールド定義の一覧
        /// </summary>
        /// <param name="Fields">対応するフィールド定義一覧</param>
        /// <param name="DefinitionFolderPath">一致キー・ファイルの保存先フォルダ</param>
        public L1SMatchKeyList(L1SFieldsDefinitionsList Fields, string DefinitionFolderPath)
        {
            // Stored before loading because Load resolves every layout name through it.
            this.Fields = Fields;
            foreach (string FileName in Directory.GetFiles(DefinitionFolderPath, "*.l1s_matches"))
            {
                this.Load(FileName);
            }
        }
        /// <summary>
        /// 一致キー群を定義したファイルを読み込みます。
        /// </summary>
        /// <param name="FileName"></param>
        public void Load(string FileName)
        {
            using (var fs = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var sr = new StreamReader(fs, Encoding.GetEncoding("sjis")))
            {
                while (sr.Peek() >= 0)
                {
                    // Split has no quote handling. The row "frameA,1,,3" gives values 1, null, 3
                    // for the first three fields of frameA.
                    string[] Data = sr.ReadLine().Split(',');
                    if (Data.Length == 0)
                        continue;
                    string FirstLetter = Data[0].Trim();
                    if (FirstLetter.Length > 0 && FirstLetter[0] == ';')
                    {// コメント行は無視する
                        continue;
                    }
                    else if (Data.Length >= 2)
                    {// 照合キー === CSVの形式はフィールド定義名,キー値
                        string FieldDefinitionName = Data[0].Trim();
                        // An unknown layout name aborts the whole load rather than skipping the
                        // row.
                        if (!Fields.ContainsKey(FieldDefinitionName))
                        {
                            throw new ApplicationException("対応するフィールド定義の照合キーの読み込みにおいて、\"" + FieldDefinitionName + "\" が見つかりません。");
                        }
                        L1SFieldsDefinitions FieldsDefinitions = Fields[FieldDefinitionName];
                        List<uint?> Values = new List<uint?>();
                        for (int Ptr = 1; Ptr < Data.Length; Ptr++)
                        {
                            string DataP = Data[Ptr].Trim();
                            // An empty column becomes null, meaning that field is not compared.
                            // uint.Parse throws on negative or non-numeric text.
                            if (DataP.Length == 0)
                            {
                                Values.Add(null);
                            }
                            else
                            {
                                Values.Add(uint.Parse(DataP));
                            }
                        }
                        this.Add(new L1SMatchKey(FieldsDefinitions, Values.ToArray()));
                    }
                }
            }
        }
        /// <summary>
        /// 一致キーを利用し、与えられたデータに適切な分解ルールを返します。
        /// 分解ルールが見つからない場合はnullを返します。
        /// </summary>
        /// <param name="Message">与えるメッセージ</param>
        /// <returns>一致キーの定義</returns>
        public L1SFieldsDefinitions GetFieldsDefinitionName(byte[] Message)
        {
            // Keys are tried in file order, then row order within a file, and the first match
            // wins. A broader key loaded earlier therefore hides a narrower one. The file order is
            // whatever Directory.GetFiles returns.
            foreach (var MachKey in this)
            {
                if (MachKey.IsMatch(Message))
                    return MachKey.FieldsDefinitions;
            }
            return null;
        }
    }
    /// <summary>
    /// フレームフォーマットの一致を判定する一致キーと
    /// フレームフォーマットの定義を保持します。
    /// 
    /// このクラスは内部用です。
    /// </summary>
    public class L1SMatchKey
    {
        /// <summary>
        /// フレームフォーマットの先頭16バイトにビットマスクとして作用します。
        /// </summary>
        public byte[] BitMask;
        /// <summary>
        /// フレームフォーマットの先頭16バイトを格納します。
        /// また、このバイト列とフレームフォーマットの先頭16バイトを
        /// BitMaskフィールドでマスクしたデータが等しいか判定することで、
        /// フレームフォーマットの先頭16バイトが一致することを判定します。
        /// </summary>
        public byte[] MatchValue;
        /// <summary>
        /// 対応するフィールド定義
        /// </summary>
        public L1SFieldsDefinitions FieldsDefinitions;   
        /// <summary>
        /// 一致キーを作成します。
        /// </summary>
        /// <param name="Fields">フィールド定義</param>
        /// <param name="Values">フィールド定義に対応した期待値（nullの場合はbit mask 0）</param>
        public L1SMatchKey(L1SFieldsDefinitions Fields, uint?[] Values)
        {
            // Bits are laid out purely from each field's BitLength in list order, starting at the
            // first bit of the frame. StartBit is not consulted here.
            this.FieldsDefinitions = Fields;
            List<byte> BitMask = new List<byte>();
            List<byte> MatchValue = new List<byte>();
            // ---------------------------
            int ValuesLength = Values.Length - 1;
            // Trailing nulls are trimmed. For [3, null, null] the loop stops at index 0 and
            // ValuesLength becomes 1, so the mask covers only the first field. If every value is
            // null, ValuesLength ends at 0 and the empty mask matches any frame.
            for (; ValuesLength >= 0; ValuesLength--)
                if (Values[ValuesLength] != null)
                    break;
            ValuesLength++;
            // ---------------------------
            for (int i = 0; i < ValuesLength; i++)
            {
                int FLen = Fields[i].BitLength;
                int BZ = 1 << (FLen - 1);

                // A null value still occupies its field's width with zero mask bits, so later
                // fields keep their positions.
                if (Values[i] == null)
                {
                    for (int p = 0; p < FLen; p++)
                    {
                        BitMask.Add(0);
                        MatchValue.Add(0);
                    }
                }
                else
                {
                    for (int p = 0; p < FLen; p++)
                    {
                        BitMask.Add(1);
                        // Bits go most significant first. With a 3-bit field and value 5, BZ is 4,
                        // and the tests 5&4, 5&2 and 5&1 give 1, 0, 1. Value bits above the field
                        // width are ignored.
                        MatchValue.Add((byte)((((long?)Values[i] & (BZ >> p)) > 0) ? 1 : 0));
                    }
                }
            }
            int BitMaskBitLength = BitMask.Count;
            // This rounds up to whole bytes, e.g. 10 bits need 2 bytes. The unused low bits of the
            // last byte stay 0 in both arrays, so they are never compared.
            int BitMaskLength = (BitMask.Count / 8) + ((BitMask.Count % 8 > 0) ? 1 : 0);
            this.BitMask = new byte[BitMaskLength];
            this.MatchValue = new byte[BitMaskLength];
            for (int i = 0; i < BitMaskLength; i++)
            {
                this.BitMask[i] = 0;
                this.MatchValue[i] = 0;
            }

            for (int i = 0; i < BitMaskBitLength; i++)
            {
                int p = i / 8;
                int BZ = i % 8;

                // Bit i lands in byte i/8 at mask 0x80 >> (i%8), so bit 0 is the top bit of byte
                // 0. L1SMessage.GetFieldValue reads bits in the same order.
                this.BitMask[p] |= (byte)((BitMask[i] != 0) ? 0x80 >> BZ : 0);
                this.MatchValue[p] |= (byte)((MatchValue[i] != 0) ? 0x80 >> BZ : 0);
            }
        }
        /// <summary>
        /// 与えられたフレームフォーマットがこの一致キーに対して一致しているか判定します。
        /// </summary>
        /// <param name="Message">フレームフォーマット</param>
        /// <returns></returns>
        public bool IsMatch(byte[] Message)
        {
            // A frame shorter than the mask cannot match, and bytes past the mask are not
            // examined.
            if (Message.Length < this.BitMask.Length)
                return false;
            for (int i = 0; i < this.BitMask.Length; i++)
            {
                if ((Message[i] & this.BitMask[i]) != this.MatchValue[i])
                    return false;
            }
            return true;
        }
    }
}
