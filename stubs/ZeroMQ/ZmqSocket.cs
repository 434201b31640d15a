// Stands in for the ZeroMQ binding's socket, handing each call on to a NetMQ socket.
using System;
using System.Text;
using System.Threading;
using NetMQ;
using NetMQ.Sockets;

namespace ZeroMQ
{
    public class ZmqSocket : IDisposable
    {
        private readonly NetMQSocket socket;

        internal ZmqSocket(NetMQSocket socket)
        {
            this.socket = socket;
            // As in ZeroMQ, messages already sent are still delivered when the socket is closed.
            socket.Options.Linger = Timeout.InfiniteTimeSpan;
        }

        public void Bind(string endpoint)
        {
            try
            {
                socket.Bind(endpoint);
            }
            catch (Exception ex)
            {
                throw Failure("bind", endpoint, ex);
            }
        }

        public void Connect(string endpoint)
        {
            try
            {
                socket.Connect(endpoint);
            }
            catch (Exception ex)
            {
                throw Failure("connect", endpoint, ex);
            }
        }

        /// <summary>
        /// NetMQ's messages often name neither the endpoint nor the cause, so both are put into one.
        /// </summary>
        private static Exception Failure(string action, string endpoint, Exception ex)
        {
            var cause = ex is NetMQException netMQ ? netMQ.ErrorCode.ToString() : ex.Message;
            return new InvalidOperationException("Cannot " + action + " " + endpoint + ": " + cause, ex);
        }

        public void Send(string text, Encoding encoding)
        {
            socket.SendFrame(encoding.GetBytes(text));
        }

        public string Receive(Encoding encoding)
        {
            return socket.ReceiveFrameString(encoding);
        }

        public void SubscribeAll()
        {
            ((SubscriberSocket)socket).SubscribeToAnyTopic();
        }

        public void Subscribe(byte[] prefix)
        {
            ((SubscriberSocket)socket).Subscribe(prefix);
        }

        public void Dispose()
        {
            socket.Dispose();
        }
    }
}
