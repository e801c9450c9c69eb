using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine's scene is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The vessels server stand-in on a free port of this machine, serving a copy of its data, with
/// http_proxy pointed at it before the first request; and the dashboard started as the example does.
/// </summary>
static class Live
{
    public static readonly string Data = Path.Combine(AppContext.BaseDirectory, "data");
    static readonly int port = FreePort();
    static HttpListener server;

    static Live()
    {
        // The frames run on a blocked pool thread: enough threads are kept ready that the HTTP
        // replies don't wait for the pool to grow (half a second a thread on a small machine).
        ThreadPool.SetMinThreads(16, 16);
        server = Serve();
    }

    static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var free = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return free;
    }

    static HttpListener Serve()
    {
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
        return VesselsServer.Start(port, Data);
    }

    public static void StopServer() => server.Stop();

    public static void RestartServer() => server = Serve();

    /// <summary>A fresh start of the dashboard in that culture (the invariant one by default), run for that much game time.</summary>
    public static void Start(float seconds, string culture = "")
    {
        CultureInfo.CurrentCulture = new CultureInfo(culture);
        Engine.Clear();
        SadoDashBoardController.jsonData = null;
        Dashboard.Build();
        Engine.Run(seconds);
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True((expected - actual).magnitude < 0.01f, $"expected {expected}, got {actual}");
}
