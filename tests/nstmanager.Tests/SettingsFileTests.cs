/*
 * Checks NSTProperties against config files under TestEnvironment.Root. A Save followed by a Load
 * on a new instance must give back each value written. Values read from a hand-written appSettings
 * file must come out as the property setters shape them. A Load of an unparsable or absent file
 * must throw with the file's name in the message.
 */
using System.IO;
using nstmanager.nstservices;
using Xunit;

namespace nstmanager.Tests
{
    public class SettingsFileTests
    {
        /// <summary>
        /// Calling any static member runs TestEnvironment's static constructor before the test body
        /// uses Root.
        /// </summary>
        public SettingsFileTests() { TestEnvironment.Init(); }

        [Fact]
        public void WhatASaveWritesALoadReadsBack()
        {
            string file = Path.Combine(TestEnvironment.Root, "roundtrip.config");
            NSTProperties saved = new NSTProperties();
            saved.DatabaseServer = "127.0.0.1,1433";
            saved.DatabaseName = "Demo";
            saved.ServerPort = 7100;
            saved.NetType = NSTNetType.Sockets;
            saved.EnableDebugging = true;
            saved.OperationTimeout = "01:30:00";
            saved.Save(file);

            NSTProperties loaded = new NSTProperties(file);
            loaded.Load(file);

            Assert.Equal("127.0.0.1,1433", loaded.DatabaseServer);
            Assert.Equal("Demo", loaded.DatabaseName);
            Assert.Equal(7100, loaded.ServerPort);
            Assert.Equal(NSTNetType.Sockets, loaded.NetType);
            Assert.True(loaded.EnableDebugging);
            Assert.Equal("01:30:00", loaded.OperationTimeout);
        }

        [Fact]
        public void FileValuesPassTheSettersRules()
        {
            string file = Path.Combine(TestEnvironment.Root, "rules.config");
            File.WriteAllText(file,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><appSettings>" +
                "<add key=\"WebServicesDefaultTimeZone\" value=\"Nowhere Standard Time\" />" +
                "<add key=\"ChunkSize\" value=\"100\" />" +
                "<add key=\"MaxConcurrentCalls\" value=\"MaxValue\" />" +
                "<add key=\"ClientReconnectPeriod\" value=\"MaxValue\" /></appSettings>");

            NSTProperties loaded = new NSTProperties();
            // ChunkSize starts at 40, yet the file's 100 is expected to end up as 28, so Load must
            // pass file values through the setter rather than store them raw.
            loaded.ChunkSize = 40;
            loaded.Load(file);

            // An unknown zone name from the file is expected to become UTC, while a later direct
            // assignment of "Server Time Zone" is kept as given.
            Assert.Equal("UTC", loaded.WebServicesDefaultTimeZone);
            Assert.Equal(28, loaded.ChunkSize);
            Assert.Equal("MaxValue", loaded.MaxConcurrentCalls);
            Assert.Equal("MaxValue", loaded.ClientReconnectPeriod);
            loaded.WebServicesDefaultTimeZone = "Server Time Zone";
            Assert.Equal("Server Time Zone", loaded.WebServicesDefaultTimeZone);

            // The file has no ServerPort key, so the expected 7046 is what Load leaves for a key
            // the file lacks.
            NSTProperties fromFile = new NSTProperties(file);
            fromFile.Load(file);
            Assert.Equal(7046, fromFile.ServerPort);
            fromFile.Save(file);
        }

        [Fact]
        public void AMissingOrUnreadableFileFailsTheLoadWithItsName()
        {
            string file = Path.Combine(TestEnvironment.Root, "bad.config");
            File.WriteAllText(file, "<appSettings><add key=\"ServerPort\" value=\"abc\" /></appSettings>");

            // Both the non-numeric port and the absent file must fail, and each exception message
            // must name its file.
            Assert.Contains("bad.config", Assert.ThrowsAny<System.Exception>(() => new NSTProperties().Load(file)).Message);
            Assert.Contains("missing.config", Assert.ThrowsAny<System.Exception>(() => new NSTProperties().Load(Path.Combine(TestEnvironment.Root, "missing.config"))).Message);
        }
    }
}
