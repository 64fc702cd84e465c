using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Xml.Linq;
using Xunit;
using static eSocialNet.Tests.ClassExportsTests;

namespace eSocialNet.Tests
{
    // Starts the stand-in for the eSocial web services (stubs/eSocialServer) on a free loopback port
    // and has Mono trust its certificate as a machine does.
    public class ServerFixture : IDisposable
    {
        readonly Process server;
        readonly string certificate;
        public readonly string Url;

        static Process Start(string file, string arguments) =>
            Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true });

        public ServerFixture()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // With a base directory such as tests/bin/Debug/netX/, the parent is "Debug". The
            // server is then loaded from the same build configuration, four levels up under
            // stubs/eSocialServer.
            string configuration = new DirectoryInfo(Path.Combine(bin, "..")).Name;
            string dll = Path.Combine(bin, "..", "..", "..", "..", "stubs", "eSocialServer", "bin", configuration, "net10.0", "eSocialServer.dll");
            // Port 0 lets the operating system choose a free port. The listener is stopped at once
            // so that the server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Url = "https://localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();
            server = Start("dotnet", "\"" + dll + "\" --urls " + Url);
            string line;
            // The server prints its certificate path before it starts listening, so the path is
            // captured while waiting for the "Now listening on" line.
            while ((line = server.StandardOutput.ReadLine()) != null && !line.Contains("Now listening on"))
            {
                if (line.StartsWith("Certificate: ")) certificate = line.Substring("Certificate: ".Length);
            }
            // Output keeps being read in the background, so the server is not blocked by a full
            // output pipe.
            Task.Run(() => server.StandardOutput.ReadToEnd());
            // The fixture waits for cert-sync to finish, so the certificate is trusted before any
            // test connects.
            Process sync = Start("cert-sync", "--user \"" + certificate + "\"");
            sync.StandardOutput.ReadToEnd();
            sync.WaitForExit();
        }

        public void Dispose()
        {
            server.Kill();
            server.Dispose();
            File.Delete(certificate);
        }
    }

    public class ServicoTests : IClassFixture<ServerFixture>
    {
        readonly string url;

        public ServicoTests(ServerFixture server)
        {
            url = server.Url;
        }

        static string Value(XElement xml, string name) => xml.Descendants().First(e => e.Name.LocalName == name).Value;

        int Post(string lote, out XElement answer, string address = null)
        {
            string pfx = ValidPfx;
            address = address ?? url;
            int result = ClassExports.eSocialPostXML(ref pfx, ref Password, ref address, ref lote, out string output);
            // On failure the output is an error text, not XML, so it is wrapped in an element
            // whose Value tests can inspect.
            answer = result == 1 ? XElement.Parse(output) : new XElement("error", output);
            return result;
        }

        XElement Consulta(string protocolo)
        {
            string pfx = ValidPfx, address = url;
            string consulta = "<eSocial xmlns=\"http://www.esocial.gov.br/schema/lote/eventos/envio/consulta/retornoProcessamento/v1_0_0\">"
                + "<consultaLoteEventos><protocoloEnvio>" + protocolo + "</protocoloEnvio></consultaLoteEventos></eSocial>";
            Assert.Equal(1, ClassExports.eSocialPostConsultaXML(ref pfx, ref Password, ref address, ref consulta, out string output));
            return XElement.Parse(output);
        }

        [Fact]
        public void PostXML_ReceivesBatch_RefusesEmptyOne_FailsWhereNothingListens()
        {
            Assert.Equal(1, Post(Lote(Sign(Evento)), out XElement answer));
            Assert.Equal("201", Value(answer, "cdResposta"));
            Assert.NotEmpty(Value(answer, "protocoloEnvio"));
            XElement empty = XElement.Parse(Lote(Sign(Evento)));
            // Removing every evento leaves an empty eventos element. The post itself still returns
            // 1, and the server answers 401.
            empty.Descendants(LoteNs + "evento").Remove();
            Assert.Equal(1, Post(empty.ToString(), out answer));
            Assert.Equal("401", Value(answer, "cdResposta"));
            // Nothing listens on port 1, so the post fails and returns -1 with the exception text.
            Assert.Equal(-1, Post(Lote(Sign(Evento)), out answer, "https://localhost:1/"));
            Assert.StartsWith("eSocialPostXML Exception", answer.Value);
        }

        [Fact]
        public void PostConsultaXML_ReportsEventsBySignature_AndUnknownProtocol()
        {
            string signed = Sign(Evento);
            Post(Lote(signed), out XElement valid);
            // The event is changed after signing, so the server's signature check fails and the
            // query reports 401 for it.
            Post(Lote(signed.Replace("<tpAmb>2", "<tpAmb>1")), out XElement changed);
            XElement evento = Consulta(Value(valid, "protocoloEnvio")).Descendants().Single(e => e.Name.LocalName == "evento");
            Assert.Equal(EventoId, (string)evento.Attribute("Id"));
            Assert.Equal("201", Value(evento, "cdResposta"));
            Assert.Equal("401", Value(Consulta(Value(changed, "protocoloEnvio")).Descendants().Single(e => e.Name.LocalName == "evento"), "cdResposta"));
            // A protocol the server never issued gives 501.
            Assert.Equal("501", Value(Consulta("1.1.000000.0"), "cdResposta"));
        }
    }
}
