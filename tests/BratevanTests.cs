/*
 * Each test calls the Bratevan utilities directly and checks their results. The compression tests
 * round-trip GZip and run-length encoding. Encryption is checked under the right key and a
 * different one. SHA-256 output is compared with a known digest, and a split string keeps its
 * empty field. The timer is checked by its ids. The image download is served by an HttpListener on
 * a free local port: it answers 404 for one path and echoes the request path as the body for any
 * other.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using Bratevan;
using Bratevan.Compression;
using Xunit;

/// <summary>The Bratevan utilities' public calls.</summary>
public class BratevanTests
{
    [Fact]
    public void GZipAndRunLengthRoundTrip()
    {
        byte[] bytes = Encoding.UTF8.GetBytes("aaaaaaaaaabbbbbbbbbbcccccccccc");
        Assert.Equal(bytes, GZipCompression.Decompress(GZipCompression.Compress(bytes)));

        ushort[] values = { 5, 5, 5, 7, 0, 0 };
        ushort[] encoded = RunLengthEncoding.Encode(values);
        // The encoding is value, count pairs: three 5s give 5, 3; one 7 gives 7, 1; two 0s give 0,
        // 2.
        Assert.Equal(new ushort[] { 5, 3, 7, 1, 0, 2 }, encoded);
        Assert.Equal(values, RunLengthEncoding.Decode(encoded));

        //-- a run longer than a ushort tally
        ushort[] run = new ushort[70000];
        // 70000 is more than the ushort maximum of 65535, so the round trip must still hold once
        // the run no longer fits in one count.
        Assert.Equal(run, RunLengthEncoding.Decode(RunLengthEncoding.Encode(run)));
    }

    [Fact]
    public void EncryptionRoundTripsAndRefusesAWrongKey()
    {
        byte[] input = Encoding.UTF8.GetBytes("chest contents");
        byte[] secret = Encryption.Encrypt(input, "0123456789abcdef01234567");
        Assert.NotEqual(input, secret);
        Assert.Equal(input, Encryption.Decrypt(secret, "0123456789abcdef01234567"));
        // A different key of the same length must throw ArgumentException instead of returning
        // wrong bytes.
        Assert.Throws<ArgumentException>(() => Encryption.Decrypt(secret, "76543210fedcba9876543210"));
    }

    [Fact]
    public void HashingAndSplitting()
    {
        // The well-known SHA-256 digest of "abc", written as uppercase hex. The string overload at
        // the next line must give the same length: 32 bytes times 2 hex digits is 64.
        Assert.Equal("BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD", Hashing.Sha256Hash(Encoding.ASCII.GetBytes("abc")));
        Assert.Equal(64, Hashing.Sha256Hash("abc").Length);
        Assert.NotEqual(Hashing.Sha256Hash("abc"), Hashing.Sha256Hash("abd"));
        // Two commas in a row give an empty string; it is kept, so four fields come back, not
        // three.
        Assert.Equal(new[] { "a", "b", "", "c" }, Misc.SplitString("a,b,,c", ','));
    }

    [Fact]
    public void TimerMeasuresUntilStopped()
    {
        Bratevan.Timer.Start(701);
        Thread.Sleep(50);
        // The method sleeps 50 ms, while only 40 ms is required, which leaves room for coarse
        // timer and sleep resolution.
        Assert.True(Bratevan.Timer.Stop(701) >= 40);
        Bratevan.Timer.Start(702);
        Bratevan.Timer.StopAll();
        // After StopAll, stopping id 702 again returns 0.
        Assert.Equal(0, Bratevan.Timer.Stop(702));
    }

    [Fact]
    public void ImageDownloadCallsBackWithTheBytesAndNotAfterAnError()
    {
        int port = ServerProcess.FreePort();
        using HttpListener http = new HttpListener();
        http.Prefixes.Add("http://127.0.0.1:" + port + "/");
        http.Start();
        new Thread(() =>
        {
            while (http.IsListening)
            {
                HttpListenerContext context;
                // GetContext throws once the listener is disposed at the end of the test, which
                // ends this background thread.
                try { context = http.GetContext(); } catch { return; }
                if (context.Request.Url.AbsolutePath == "/missing.png")
                    context.Response.StatusCode = 404;
                else
                    context.Response.OutputStream.Write(Encoding.ASCII.GetBytes(context.Request.Url.AbsolutePath));
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();

        int calls = 0;
        Bratevan.Net.Image.Download("http://127.0.0.1:" + port + "/missing.png", data => calls++);
        // The pending callback list empties even when the request fails. The 200 ms sleep then
        // gives a late callback time to show up before calls is checked.
        Assert.True(SpinWait.SpinUntil(() => Bratevan.Net.Image.onCompleteMethods.Count == 0, 10000));
        Thread.Sleep(200);
        Assert.Equal(0, calls);

        //-- two downloads at once, each callback with its own image
        CountdownEvent done = new CountdownEvent(2);
        byte[] first = null, second = null;
        // Both downloads run at once. Each body is its own request path, so a callback handed the
        // other download's bytes fails the asserts below.
        Bratevan.Net.Image.Download("http://127.0.0.1:" + port + "/first.png", data => { first = data; done.Signal(); });
        Bratevan.Net.Image.Download("http://127.0.0.1:" + port + "/second.png", data => { second = data; done.Signal(); });
        Assert.True(done.Wait(10000));
        Assert.Equal("/first.png", Encoding.ASCII.GetString(first));
        Assert.Equal("/second.png", Encoding.ASCII.GetString(second));
    }
}
