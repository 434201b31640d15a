/*
 * Runs each built program as a child dotnet process with real arguments, while NetMQ sockets in
 * the test play its peer, and checks the program's output, messages or exit code. Run owns one
 * child: NextLine takes collected stdout lines, Exits waits for the exit code, and Dispose kills
 * the whole process tree. Every wait is bounded by Wait, so a silent or hung program fails an
 * assertion rather than blocking the test.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using NetMQ;
using NetMQ.Sockets;
using Xunit;

/// <summary>
/// Runs each program as a user does, with the test playing its peer.
/// </summary>
public class JobTests
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    private sealed class Run : IDisposable
    {
        public readonly Process Process;
        private readonly BlockingCollection<string> lines = new BlockingCollection<string>();

        public Run(string program, params string[] args)
        {
            var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, program + ".dll"));
            foreach (var arg in args)
                info.ArgumentList.Add(arg);
            Process = Process.Start(info);
            // Events start only after BeginOutputReadLine, so attaching the handler first loses no
            // line; a null Data marks the end of the stream and is dropped.
            Process.OutputDataReceived += (sender, e) => { if (e.Data != null) lines.Add(e.Data); };
            Process.BeginOutputReadLine();
        }

        public string NextLine()
        {
            Assert.True(lines.TryTake(out var line, Wait), "no output");
            return line;
        }

        public void Exits(int code)
        {
            Assert.True(Process.WaitForExit(Wait), "still running");
            Assert.Equal(code, Process.ExitCode);
        }

        public void Dispose()
        {
            Process.Kill(true);
            Process.Dispose();
        }
    }

    /// <summary>
    /// Port 0 lets the OS pick a free port, and the listener is stopped so the program under test
    /// can bind that port.
    /// </summary>
    private static string FreeEndpoint()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return "tcp://127.0.0.1:" + port;
    }

    private static string Receive(NetMQSocket socket)
    {
        Assert.True(socket.TryReceiveFrameString(Wait, out var text), "nothing received");
        return text;
    }

    [Fact]
    public void SubPrintsOnlyItsPrefixOfWhatPubPublishes()
    {
        var endpoint = FreeEndpoint();
        // Apple takes the even numbers and is filtered out by the Orange prefix. Early Orange
        // messages may be missed, so the loop checks only that each line is an odd-numbered
        // Orange, until Orange 19 ends it.
        using var sub = new Run("Sub", "-c", endpoint, "-s", "Orange", "-d", "0");
        using var pub = new Run("Pub", "-b", endpoint, "-m", "Orange #nb#", "-m", "Apple #nb#", "-n", "20", "-d", "100");
        string line;
        do
        {
            line = sub.NextLine();
            Assert.Matches("^Received: Orange [0-9]?[13579]$", line);
        }
        while (line != "Received: Orange 19");
    }

    [Fact]
    public void PushSendsItsTemplatesInTurnAndExits()
    {
        var endpoint = FreeEndpoint();
        // The ">" prefix makes NetMQ connect rather than bind, so the test pulls from the endpoint
        // Push binds.
        using var pull = new PullSocket(">" + endpoint);
        using var push = new Run("Push", "-b", endpoint, "-m", "a#nb#", "-m", "b#nb#", "-n", "3", "-d", "0");
        foreach (var expected in new[] { "a01", "b02", "a03" })
            Assert.Equal(expected, Receive(pull));
        push.Exits(0);
    }

    [Fact]
    public void WorkerPushesOnWhatItPullsPutIntoTheTag()
    {
        using var push = new PushSocket();
        using var pull = new PullSocket();
        // Here the test binds both ends and the worker connects to each, so no free-port lookup is
        // needed.
        var pushPort = push.BindRandomPort("tcp://127.0.0.1");
        var pullPort = pull.BindRandomPort("tcp://127.0.0.1");
        using var worker = new Run("PullPushWorker", "-i", "tcp://127.0.0.1:" + pushPort, "-o", "tcp://127.0.0.1:" + pullPort, "-t", "[#msg#]", "-d", "0");
        push.SendFrame("x");
        Assert.Equal("[x]", Receive(pull));
    }

    [Fact]
    public void ReqPrintsEachRequestAndReplyAndExits()
    {
        using var rep = new ResponseSocket();
        var port = rep.BindRandomPort("tcp://127.0.0.1");
        using var req = new Run("Req", "-c", "tcp://127.0.0.1:" + port, "-m", "Hello #nb#", "-m", "Bye #nb#", "-n", "2", "-d", "0");
        // Each round is one REQ/REP exchange: Req needs the reply before it sends the next
        // request, and its three stdout lines (Sending, Received, blank) are read after that
        // reply.
        foreach (var request in new[] { "Hello 01", "Bye 02" })
        {
            Assert.Equal(request, Receive(rep));
            rep.SendFrame("Re: " + request);
            Assert.Equal("Sending : " + request, req.NextLine());
            Assert.Equal("Received: Re: " + request, req.NextLine());
            Assert.Equal("", req.NextLine());
        }
        req.Exits(0);
    }

    /// <summary>
    /// Pub without the required -m, and Sub with a non-numeric delay, must print usage to standard
    /// error and exit with 1.
    /// </summary>
    [Theory]
    [InlineData("Pub", "-n", "3")]
    [InlineData("Sub", "-d", "abc")]
    public void BadCommandLinePrintsUsageAndExits1(string program, params string[] args)
    {
        using var run = new Run(program, args);
        run.Exits(1);
        Assert.Contains("Usage: " + program, run.Process.StandardError.ReadToEnd());
    }
}
