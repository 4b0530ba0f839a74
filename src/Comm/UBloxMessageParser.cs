/*
 * Splits an incoming byte stream into NMEA sentences ("$" up to CR LF) and UBX frames. A UBX frame
 * is B5 62, class, id, a 16-bit payload length, the payload and two checksum bytes. Bytes
 * accumulate in ReadBuffer across Parse calls, and each complete message raises OnNmeaMessage or
 * OnUbxMessage. Consumed bytes are trimmed from the front, while an incomplete message stays
 * buffered for the next call. CalcCheckSum supplies the UBX checksum check, and a handler can set
 * StopParsing to halt further delivery.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace FenneVan.Comm
{
    /// <summary>
    /// UBloxのメッセージを解析するクラスです。
    /// </summary>
    public class UBloxMessageParser
    {
        List<byte> ReadBuffer = new List<byte>();

        /// <summary>
        /// NMEAメッセージを受信したときに発生させるイベントです。
        /// </summary>
        public event NmeaMessageDelegate OnNmeaMessage;
        /// <summary>
        /// NMEAメッセージのデリゲート（関数シグネチャ）
        /// </summary>
        /// <param name="Message"></param>
        public delegate void NmeaMessageDelegate(string Message);

        /// <summary>
        /// UBXメッセージを受信したときに発生させるイベントです。
        /// </summary>
        public event UbxMessageDelegate OnUbxMessage;
        /// <summary>
        /// UBXメッセージのデリゲート（関数シグネチャ）
        /// </summary>
        /// <param name="Class">メッセージクラス</param>
        /// <param name="ID">メッセージID</param>
        /// <param name="Payload">ペイロード</param>
        /// <param name="RawData">生データ (生ヘッダ + ペイロード + チェックサム)</param>
        public delegate void UbxMessageDelegate(object sender, byte Class, byte ID, byte[] Payload, byte[] RawData);

        /// <summary>
        /// false の時、解析処理を行います。
        /// OnNmeaMessage, OnUbxMessage で true にすると、以降のメッセージは解析しません。
        /// </summary>
        public bool StopParsing;

        /// <summary>
        /// 受信バッファの残量が変化したタイミングで発生するイベントです。
        /// </summary>
        public event EventHandler<int> BufferLoad;

        /// <summary>
        /// 受信データを解析します。
        /// </summary>
        /// <param name="NewData">新規受信データ</param>
        public void Parse(byte[] NewData)
        {
            // Reports the size of the new chunk before it is appended.
            BufferLoad?.Invoke(this, NewData.Length);

            ReadBuffer.AddRange(NewData);

            // The loop works on a snapshot array, and trimming happens only once at the end.
            // DeletedLength is the index of the last consumed byte, and -1 means nothing was
            // consumed.
            byte[] a = ReadBuffer.ToArray();
            int Length = a.Length;

            //消化済みデータ削除量
            int DeletedLength = -1;

            // Stopping at Length-2 leaves room for the a[i+1] check on the UBX sync bytes.
            for (int i = 0; i < Length - 2; i++)
            {
                // Stopping leaves the loop but still trims what was already delivered, so it is
                // not delivered again once parsing resumes.
                if(StopParsing)
                {
                    break;
                }

                if (a[i] == '$')
                {
                    //NMEAのヘッダを見つけた
                    bool Found = false;
                    for (int j = i + 1; j < Length - 1; j++)
                    {
                        if(StopParsing)
                        {
                            break;
                        }

                        if(a[j] == 0x0d && a[j+1] == 0x0a)
                        {
                            //NMEAの終わり0d,0aを見つけた
                            string NewMessage = Encoding.ASCII.GetString(a, i, (j+1-i)+1);
                            if (OnNmeaMessage != null)
                            {
                                OnNmeaMessage(NewMessage);
                            }

                            DeletedLength = j + 1;
                            //データ削除、ループ再出発
                            i = DeletedLength;
                            Found = true;
                            break;
                        }
                    }

                    // If no CR LF was found, or StopParsing cut the search short, parsing stops
                    // here. The sentence then stays in the buffer for the next call.
                    if (Found)
                    {
                        continue;
                    }

                    //NMEAのメッセージはまだ受信中
                    break;
                }
                else if(a[i] == 0xB5 && a[i+1] == 0x62)
                {
                    // The header is 6 bytes: two sync bytes, class, id and two length bytes.
                    if(Length < i + 6)
                    {
                        //メッセージヘッダが揃ってない
                        break;
                    }

                    // The payload length is read from bytes i+4 and i+5 in the machine's byte
                    // order.
                    ushort c = BitConverter.ToUInt16(a, i + 4);
                    // A whole frame is 6 header bytes, c payload bytes and 2 checksum bytes.
                    if(Length < i + 6 + c + 2)
                    {
                        //ペイロード+CKが揃ってない
                        break;
                    }

                    //チェックサム計算
                    byte[] ck = CalcCheckSum(a, i + 2, 4 + c);
                    // The checksum covers class, id, length and payload (4+c bytes from i+2), and
                    // its two bytes follow at i+6+c.
                    int CsIndex = i + 6 + c;
                    // A frame with a bad checksum is not delivered but is still consumed.
                    // DeletedLength becomes the frame's last index: with c=4 the frame spans i to
                    // i+11.
                    if (ck[0] == a[CsIndex] && ck[1] == a[CsIndex + 1])
                    {
                        //チェックサム正しい
                        OnUbxMessage?.Invoke(this, a[i + 2], a[i + 3], 
                            a.Skip(i + 6).Take(c).ToArray(),
                            a.Skip(i).Take(c + 8).ToArray());
                    }
                    else
                    {
                        //チェックサムエラー
                        System.Console.WriteLine("チェックサムエラー");
                    }
                    //UBXの終わりまで解析済み
                    DeletedLength = i + 5 + c + 2;
                    //データ削除、ループ再出発
                    i = DeletedLength;
                }
                else
                {
                    //他のデータ
                    DeletedLength = i;
                    // A stray byte outside any message is marked consumed, so it is dropped at the
                    // trim.
                    continue;
                }
            }

            // With DeletedLength at -1 this removes zero bytes.
            if (DeletedLength+1 <= ReadBuffer.Count)
            {
                ReadBuffer.RemoveRange(0, DeletedLength + 1);
            }
        }

        /// <summary>
        /// チェックサムを算出する
        /// </summary>
        /// <param name="buffer">計算に用いる配列</param>
        /// <param name="index">配列のインデックス</param>
        /// <param name="size">計算対象のバイト数</param>
        /// <returns></returns>
        public byte[] CalcCheckSum(byte[] buffer, int index, int size)
        {
            // This is a two-byte running sum over the range. ck[0] adds each byte and ck[1] adds
            // the running ck[0], both wrapping at 256. For the bytes 01 02, ck[0] goes 1→3 and
            // ck[1] goes 1→4, giving {03, 04}.
            byte[] ck = new byte[] { 0, 0 };

            // IndexからSizeまで計算対象
            for (int i = index; i < index + size; i++)
            {
                ck[0] += buffer[i];
                ck[1] += ck[0];
            }
            return ck;
        }

        /// <summary>
        /// バッファ内のバイトをクリアします。
        /// </summary>
        public void Clear()
        {
            // Any partly received message is discarded as well, so parsing restarts from fresh
            // data.
            ReadBuffer.Clear();
        }
    }

}
