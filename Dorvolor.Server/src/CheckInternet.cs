/*
 * Tries an IPv4 TCP connection to the host and port and reports whether it succeeds within the
 * time limit, returning false on timeout, refusal or any exception.
 */
using System;
using System.Net.Sockets;

namespace Dorvolor.Server
{
    public static class CheckInternet
    {
        public static bool ValidateHostIsResponding(string host, int port, int timeoutMS)
        {
            var clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            try
            {
                var result = clientSocket.BeginConnect(host, port, null, null);

                // WaitOne returns false on timeout, while a refused connect still completes, so
                // Connected must also be checked.
                var status = result.AsyncWaitHandle.WaitOne(timeoutMS, true);

                if (status && clientSocket.Connected) return true;

                return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // Closing here releases the socket on every path, including a connect still
                // pending.
                clientSocket.Close();
            }
        }
    }
}
