/*
 * Declares a byte-oriented connection contract: open from a string, send, receive, close, and an
 * arrival event.
 */
namespace FenneVan.Comm
{
    public delegate void OnDataReceivedDelegate();
    public interface ICommBase
    {
        void Open(string ConnectionStrings);
        void Close();
        bool IsOpen();
        byte[] Recv();
        void Send(byte[] data);
        event OnDataReceivedDelegate OnDataReceived;
    }
}
