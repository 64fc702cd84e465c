/*
 * Exposes certificate validation, signing, verification, batch wrapping and the two eSocial web
 * service calls as static methods with BSTR-marshaled string parameters for native callers. Each
 * method returns 1 on success and -1 on failure, and reports its result or error text through an
 * out string, catching every exception instead of letting it escape. Signing and verification
 * delegate to eSocialLib.eSocialSign. Posting builds a WCF client over HTTPS that presents the
 * loaded certificate as its client credential.
 */
using System;
using System.Net;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Xml.Linq;
using eSocialNet.eSocialWeb;
using eSocialNet.eSocialConsulta;

namespace eSocialNet
{
    public class ClassExports
    {
        /// <summary>
        /// Loads the certificate file with its password and compares only its expiration date with
        /// the current local time; on success msg_output holds the expiration date as text.
        /// </summary>
        public static int eSocialValidCertificate(
            [MarshalAs(UnmanagedType.BStr)] ref string cert_filename,
            [MarshalAs(UnmanagedType.BStr)] ref string cert_pass,
            [MarshalAs(UnmanagedType.BStr)] out string msg_output
            )
        {
            try
            {
                msg_output = "";
                X509Certificate2 x509_cert = new X509Certificate2(cert_filename, cert_pass);
                msg_output = x509_cert.GetExpirationDateString();
                // GetExpirationDateString formats local time in the current culture and
                // DateTime.Parse reads it back with the same culture, so the comparison depends on
                // both using one culture setting.
                if (DateTime.Parse(x509_cert.GetExpirationDateString()) < DateTime.Now)
                {
                    msg_output = "Certificado expirado";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                msg_output = ex.Message;
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Sends a signed batch to the event submission service at url_post and returns the
        /// service's XML reply in xml_output.
        /// </summary>
        public static int eSocialPostXML(
          [MarshalAs(UnmanagedType.BStr)] ref string cert_filename,
          [MarshalAs(UnmanagedType.BStr)] ref string cert_pass,
          [MarshalAs(UnmanagedType.BStr)] ref string url_post,
          [MarshalAs(UnmanagedType.BStr)] ref string xml_signed,
          [MarshalAs(UnmanagedType.BStr)] out string xml_output
          )
        {
            try
            {
                // Adds a UTF-8 declaration when the text lacks one; the check looks for the
                // substring anywhere in the text.
                if (!xml_signed.Contains("<?xml version="))
                {
                    xml_signed = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + xml_signed;
                }
                BasicHttpsBinding basicHttpsBinding = new BasicHttpsBinding();
                EndpointAddress endpointAddress = new EndpointAddress(url_post);
                // Transport security with certificate credentials makes the TLS handshake present
                // the client certificate assigned below.
                basicHttpsBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Certificate;
                // 655360 bytes is ten times the WCF default of 65536, which lets larger replies
                // through.
                basicHttpsBinding.MaxReceivedMessageSize = 655360L;
                ServicoEnviarLoteEventosClient wsProxy = new ServicoEnviarLoteEventosClient(basicHttpsBinding, endpointAddress);
                // SecurityProtocol is process-wide, so this forces TLS 1.2 for every
                // ServicePointManager-based connection in the host process, not just this call; it
                // is set before the request is sent.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                X509Certificate2 x509_cert = new X509Certificate2(cert_filename, cert_pass);
                wsProxy.ClientCredentials.ClientCertificate.Certificate = x509_cert;
                // The request string is parsed into an XElement for the message body, so malformed
                // XML fails here and is reported through the catch.
                XElement xml_response = wsProxy.EnviarLoteEventos(XElement.Parse(xml_signed));
                // XElement.ToString indents the reply by default.
                xml_output = xml_response.ToString();
                wsProxy.Close();
            }
            catch (Exception ex)
            {
                // The method-name prefix lets callers tell a local failure from a service reply.
                xml_output = "eSocialPostXML Exception " + ex.Message;
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Same flow as eSocialPostXML, but against the batch query service, with xml_signed
        /// holding the query request.
        /// </summary>
        public static int eSocialPostConsultaXML(
          [MarshalAs(UnmanagedType.BStr)] ref string cert_filename,
          [MarshalAs(UnmanagedType.BStr)] ref string cert_pass,
          [MarshalAs(UnmanagedType.BStr)] ref string url_post,
          [MarshalAs(UnmanagedType.BStr)] ref string xml_signed,
          [MarshalAs(UnmanagedType.BStr)] out string xml_output
          )
        {
            try
            {
                if (!xml_signed.Contains("<?xml version="))
                {
                    xml_signed = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + xml_signed;
                }
                BasicHttpsBinding basicHttpsBinding = new BasicHttpsBinding();
                EndpointAddress endpointAddress = new EndpointAddress(url_post);
                basicHttpsBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Certificate;
                basicHttpsBinding.MaxReceivedMessageSize = 655360L;
                ServicoConsultarLoteEventosClient wsProxy = new ServicoConsultarLoteEventosClient(basicHttpsBinding, endpointAddress);
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                X509Certificate2 x509_cert = new X509Certificate2(cert_filename, cert_pass);
                wsProxy.ClientCredentials.ClientCertificate.Certificate = x509_cert;
                // A null result element would make ToString throw, which is reported through the
                // catch.
                XElement xml_response = wsProxy.ConsultarLoteEventos(XElement.Parse(xml_signed));
                xml_output = xml_response.ToString();
                wsProxy.Close();
            }
            catch (Exception ex)
            {
                xml_output = "eSocialPostConsultaXML Exception " + ex.Message;
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Loads the certificate with its private key and signs xml_input through AssinarXML; the
        /// output has no XML declaration and ends its root element with the Signature.
        /// </summary>
        public static int eSocialSignXML(
          [MarshalAs(UnmanagedType.BStr)] ref string cert_filename,
          [MarshalAs(UnmanagedType.BStr)] ref string cert_pass,
          [MarshalAs(UnmanagedType.BStr)] ref string xml_input,
          [MarshalAs(UnmanagedType.BStr)] out string xml_output
          )
        {
            try
            {
                X509Certificate2 x509_cert = new X509Certificate2(cert_filename, cert_pass);
                eSocialLib.eSocialSign eSignLib = new eSocialLib.eSocialSign();
                xml_output = eSignLib.AssinarXML(xml_input, x509_cert);
            }
            catch (Exception ex)
            {
                // Unlike the post methods, the error text carries no method-name prefix.
                xml_output = ex.Message;
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Verifies against the key carried in the document's own KeyInfo, so no certificate file
        /// is needed here.
        /// </summary>
        public static int eSocialVerifySignXML(
        [MarshalAs(UnmanagedType.BStr)] ref string xml_input,
        [MarshalAs(UnmanagedType.BStr)] out string msg_output
        )
        {
            try
            {
                eSocialLib.eSocialSign eSignLib = new eSocialLib.eSocialSign();
                if (eSignLib.VerifyXmlFile(xml_input))
                {
                    msg_output = "Signature is Valid";
                }
                else
                {
                    // An invalid signature and an exception both return -1, and only msg_output
                    // tells them apart.
                    msg_output = "Signature is INVALID";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                msg_output = ex.Message;
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Builds the same envelope as eSocialSign.PutSignedXMLinLote, but by string concatenation
        /// rather than through XElement.
        /// </summary>
        public static int eSocialPutSignedXMLinLote(
            [MarshalAs(UnmanagedType.BStr)] ref string xml_signed,
            [MarshalAs(UnmanagedType.BStr)] ref string xmlns,
            [MarshalAs(UnmanagedType.BStr)] ref string grupo,
            [MarshalAs(UnmanagedType.BStr)] ref string ideempregador_tpinsc,
            [MarshalAs(UnmanagedType.BStr)] ref string ideempregador_nrinsc,
            [MarshalAs(UnmanagedType.BStr)] ref string idetransmissor_tpinsc,
            [MarshalAs(UnmanagedType.BStr)] ref string idetransmissor_nrinsc,
            [MarshalAs(UnmanagedType.BStr)] ref string atributo_eventoid,
            [MarshalAs(UnmanagedType.BStr)] out string xml_output
            )
        {
            try
            {
                // Values are inserted verbatim without escaping, so they must not contain
                // characters such as <, & or quotes. xml_signed must carry no XML declaration,
                // which AssinarXML's output already satisfies. Child elements inherit the default
                // namespace declared from xmlns.
                xml_output =
                      "<eSocial xmlns=\"" + xmlns + "\">"
                    + "<envioLoteEventos grupo=\"" + grupo + "\">"
                    + "<ideEmpregador>"
                    + "<tpInsc>" + ideempregador_tpinsc + "</tpInsc>"
                    + "<nrInsc>" + ideempregador_nrinsc + "</nrInsc>"
                    + "</ideEmpregador>"
                    + "<ideTransmissor>"
                    + "<tpInsc>" + idetransmissor_tpinsc + "</tpInsc>"
                    + "<nrInsc>" + idetransmissor_nrinsc + "</nrInsc>"
                    + "</ideTransmissor>"
                    + "<eventos>"
                    + "<evento Id=\"" + atributo_eventoid + "\">"
                    + xml_signed
                    + "</evento>"
                    + "</eventos>"
                    + "</envioLoteEventos>"
                    + "</eSocial>"
                    ;
            }
            catch (Exception ex)
            {
                // On failure the caller's ref atributo_eventoid is cleared, and xml_output is set
                // to the exception message.
                atributo_eventoid = "";
                xml_output = ex.Message;
                return -1;
            }
            return 1;
        }   
    }
}
