/*
 * Unit tests of the ClassExports functions, run with valid.pfx and expired.pfx from the test
 * output directory. The Sign and Lote helpers are also used by ServicoTests. Lote expects an event
 * that Sign has already signed: the sample event is signed first, then wrapped in a batch. The
 * tests check that the signature still verifies from inside the batch.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using Xunit;

namespace eSocialNet.Tests
{
    public class ClassExportsTests
    {
        /// <summary>
        /// The same value is the sample event's Id attribute and the event id given to the batch.
        /// This lets the tests match the event in a batch or in a server answer.
        /// </summary>
        internal const string EventoId = "ID1123456780000002026121312000000001";
        internal const string Evento = "<eSocial xmlns=\"http://www.esocial.gov.br/schema/evt/evtInfoEmpregador/v02_05_00\">"
            + "<evtInfoEmpregador Id=\"" + EventoId + "\"><ideEvento><tpAmb>2</tpAmb><procEmi>1</procEmi></ideEvento>"
            + "<ideEmpregador><tpInsc>1</tpInsc><nrInsc>12345678</nrInsc></ideEmpregador></evtInfoEmpregador></eSocial>";
        internal static readonly XNamespace LoteNs = "http://www.esocial.gov.br/schema/lote/eventos/envio/v1_1_1";
        internal static readonly string ValidPfx = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "valid.pfx");
        /// <summary>
        /// This is a static field rather than a const because the exported functions take the
        /// password by ref.
        /// </summary>
        internal static string Password = "test";

        internal static string Sign(string xml)
        {
            string pfx = ValidPfx;
            Assert.Equal(1, ClassExports.eSocialSignXML(ref pfx, ref Password, ref xml, out string signed));
            return signed;
        }

        internal static string Lote(string signed)
        {
            // The single tpInsc variable is passed for both the employer and the transmitter, so
            // both get type 1.
            string xmlns = LoteNs.NamespaceName, grupo = "1", tpInsc = "1", empregador = "12345678", transmissor = "87654321", id = EventoId;
            Assert.Equal(1, ClassExports.eSocialPutSignedXMLinLote(ref signed, ref xmlns, ref grupo, ref tpInsc, ref empregador, ref tpInsc, ref transmissor, ref id, out string lote));
            return lote;
        }

        [Fact]
        public void ValidCertificate_GivesExpiry_RefusesExpiredAndWrongPassword()
        {
            string pfx = ValidPfx, expired = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "expired.pfx"), wrong = "wrong";
            Assert.Equal(1, ClassExports.eSocialValidCertificate(ref pfx, ref Password, out string msg));
            // On success the message is the certificate's expiry date. valid.pfx must therefore
            // stay valid for more than 50 years from now.
            Assert.True(DateTime.Parse(msg) > DateTime.Now.AddYears(50));
            Assert.Equal(-1, ClassExports.eSocialValidCertificate(ref expired, ref Password, out msg));
            Assert.Equal("Certificado expirado", msg);
            Assert.Equal(-1, ClassExports.eSocialValidCertificate(ref pfx, ref wrong, out msg));
            // A wrong password also gives -1, but with a different message from the expiry one, so
            // the two failures can be told apart.
            Assert.NotEqual("Certificado expirado", msg);
        }

        [Fact]
        public void SignXML_EnvelopesSignature_ThatVerifiesUntilChanged()
        {
            string signed = Sign(Evento);
            XElement signature = XElement.Parse(signed).Element(XName.Get("Signature", "http://www.w3.org/2000/09/xmldsig#"));
            Assert.Equal("http://www.w3.org/2001/04/xmldsig-more#rsa-sha256", (string)signature.Descendants().First(e => e.Name.LocalName == "SignatureMethod").Attribute("Algorithm"));
            Assert.Equal(1, ClassExports.eSocialVerifySignXML(ref signed, out string msg));
            Assert.Equal("Signature is Valid", msg);
            // Changing signed content after signing must break the digest, so verification returns
            // -1 with the INVALID message.
            string changed = signed.Replace("<tpAmb>2", "<tpAmb>1");
            Assert.Equal(-1, ClassExports.eSocialVerifySignXML(ref changed, out msg));
            Assert.Equal("Signature is INVALID", msg);
        }

        [Fact]
        public void VerifyXmlFile_WithPublicKey_AcceptsSignedSample()
        {
            var certificate = new X509Certificate2(ValidPfx, Password);
            var sign = new eSocialLib.eSocialSign();
            Assert.True(sign.VerifyXmlFile(sign.AssinarXML(sign.CreateSomeXml(), certificate), certificate.GetRSAPublicKey()));
        }

        [Fact]
        public void PutSignedXMLinLote_WrapsEvent_ThatStillVerifies()
        {
            string signed = Sign(Evento), lote = Lote(signed);
            XElement envio = XElement.Parse(lote).Element(LoteNs + "envioLoteEventos");
            Assert.Equal("1", (string)envio.Attribute("grupo"));
            Assert.Equal("12345678", (string)envio.Element(LoteNs + "ideEmpregador").Element(LoteNs + "nrInsc"));
            Assert.Equal("87654321", (string)envio.Element(LoteNs + "ideTransmissor").Element(LoteNs + "nrInsc"));
            XElement evento = envio.Element(LoteNs + "eventos").Element(LoteNs + "evento");
            Assert.Equal(EventoId, (string)evento.Attribute("Id"));
            // The event is serialised without formatting, so no indentation whitespace is added to
            // the signed content before it is verified on its own.
            string inner = evento.Elements().Single().ToString(SaveOptions.DisableFormatting);
            Assert.Equal(1, ClassExports.eSocialVerifySignXML(ref inner, out _));
            // For the same arguments, the exported function and the library method must produce
            // the identical batch string.
            Assert.Equal(lote, new eSocialLib.eSocialSign().PutSignedXMLinLote(signed, LoteNs.NamespaceName, "1", "1", "12345678", "1", "87654321", EventoId));
        }
    }
}
