// Stands in for the ZeroMQ binding's context; NetMQ needs none, so disposing it ends NetMQ's background work.
using System;
using NetMQ;
using NetMQ.Sockets;

namespace ZeroMQ
{
    public class ZmqContext : IDisposable
    {
        public static ZmqContext Create()
        {
            return new ZmqContext();
        }

        public ZmqSocket CreateSocket(SocketType socketType)
        {
            switch (socketType)
            {
                case SocketType.PUB: return new ZmqSocket(new PublisherSocket());
                case SocketType.SUB: return new ZmqSocket(new SubscriberSocket());
                case SocketType.REQ: return new ZmqSocket(new RequestSocket());
                case SocketType.REP: return new ZmqSocket(new ResponseSocket());
                case SocketType.PUSH: return new ZmqSocket(new PushSocket());
                default: return new ZmqSocket(new PullSocket());
            }
        }

        public void Dispose()
        {
            // Cleanup stops NetMQ's single process-wide context, so disposing any ZmqContext
            // affects every socket, whereas a ZeroMQ context ends only its own.
            NetMQConfig.Cleanup();
        }
    }
}
