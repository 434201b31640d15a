// Stands in for the ZeroMQ binding's socket kinds; only those the programs and stubs/Peer use.
namespace ZeroMQ
{
    public enum SocketType
    {
        PUB,
        SUB,
        REQ,
        REP,
        PUSH,
        PULL
    }
}
