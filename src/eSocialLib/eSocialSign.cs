/*
 * Signs XML with an X.509 certificate as an enveloped XML-DSig signature using RSA-SHA256 with
 * SHA-256 digests, checks such signatures, and wraps a signed event in an eSocial batch envelope.
 * AssinarXML produces text with a single root element, the Signature as its last child and no XML
 * declaration. VerifyXmlFile checks that form and PutSignedXMLinLote embeds it. The class holds no
 * state, so each method works only on its arguments and calls can come in any order.
 */
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.IO.Compression;
using System;

namespace eSocialLib
{
    public class eSocialSign
    {
        public string AssinarXML(string xml_input, X509Certificate2 cert)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml_input);
            SignedXml signedXml = new SignedXml(xmlDocument);
            // The certificate must carry an RSA private key; without one the signing key is null
            // and ComputeSignature fails.
            signedXml.SigningKey = cert.GetRSAPrivateKey();
            signedXml.SignedInfo.SignatureMethod = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";
            Reference reference = new Reference();
            // An empty URI references the whole document, so the digest covers the root element
            // and everything in it.
            reference.Uri = "";
            // The enveloped transform leaves the Signature element out of the digest, which is why
            // appending it to the root afterwards does not invalidate the signature.
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.AddTransform(new XmlDsigC14NTransform());
            reference.DigestMethod = "http://www.w3.org/2001/04/xmlenc#sha256";
            signedXml.AddReference(reference);
            KeyInfo keyInfo = new KeyInfo();
            KeyInfoX509Data keyInfoData = new KeyInfoX509Data(cert);
            keyInfo.AddClause(keyInfoData);
            signedXml.KeyInfo = keyInfo;
            // Computes the digest and RSA signature over the document as loaded; the Signature
            // element exists only as a separate node until it is imported into the root below.
            signedXml.ComputeSignature();
            XmlElement xmlDigitalSignature = signedXml.GetXml();
            xmlDocument.DocumentElement.AppendChild(xmlDocument.ImportNode(xmlDigitalSignature, true));
            // Dropping the declaration lets the output be embedded inside another element, as the
            // batch wrappers do with this string.
            if (xmlDocument.FirstChild is XmlDeclaration)
            {
               xmlDocument.RemoveChild(xmlDocument.FirstChild);
            }
            // XmlTextWriter with default settings adds no indentation, so the text keeps the
            // whitespace-stripped layout that XmlDocument loaded and the digest was computed on.
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter);
            xmlDocument.WriteTo(xmlTextWriter);
            return stringWriter.ToString();
        }

        /// <summary>
        /// Builds a one-element sample, &lt;MyElement xmlns="samples"&gt;Example text to be
        /// signed.&lt;/MyElement&gt;, serialized without a declaration.
        /// </summary>
        public string CreateSomeXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode node = doc.CreateNode(XmlNodeType.Element, "", "MyElement", "samples");
            node.InnerText = "Example text to be signed.";
            doc.AppendChild(node);
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter);
            doc.WriteTo(xmlTextWriter);
            return stringWriter.ToString();
        }

        /// <summary>
        /// Checks the first element named Signature using the key in the document's own KeyInfo,
        /// such as the X509 data AssinarXML adds; if no Signature element exists, LoadXml receives
        /// null and throws.
        /// </summary>
        public bool VerifyXmlFile(string xml_signed)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml_signed);
            SignedXml signedXml = new SignedXml(doc);
            XmlNodeList nodeList = doc.GetElementsByTagName("Signature");
            signedXml.LoadXml((XmlElement)nodeList[0]);
            return signedXml.CheckSignature();
        }

        /// <summary>
        /// Same lookup, but verifies with the caller's RSA key instead of the embedded KeyInfo.
        /// </summary>
        public bool VerifyXmlFile(string xml_signed, RSA Key)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml_signed);
            SignedXml signedXml = new SignedXml(xmlDocument);
            XmlNodeList nodeList = xmlDocument.GetElementsByTagName("Signature");
            signedXml.LoadXml((XmlElement)nodeList[0]);
            return signedXml.CheckSignature(Key);
        }

        public string PutSignedXMLinLote(
            string xml_signed,
            string xmlns,
            string grupo,
            string ideempregador_tpinsc,
            string ideempregador_nrinsc,
            string idetransmissor_tpinsc,
            string idetransmissor_nrinsc,
            string lote_eventoid
            )
        {
            // The signed event is parsed so it becomes a child node rather than escaped text,
            // keeping its own namespace declarations.
            XElement xml = XElement.Parse(xml_signed);
            XNamespace ns = xmlns;
            // Every wrapper element goes into the caller's namespace, while grupo and Id stay
            // unqualified attributes. With grupo "1" and Id "ID1" the result is <eSocial
            // xmlns=...><envioLoteEventos grupo="1">...<eventos><evento Id="ID1">signed
            // event</evento></eventos></envioLoteEventos></eSocial>.
            XElement lote = new XElement(ns + "eSocial",
                new XElement(ns + "envioLoteEventos", new XAttribute("grupo", grupo),
                    new XElement(ns + "ideEmpregador", new XElement(ns + "tpInsc", ideempregador_tpinsc), new XElement(ns + "nrInsc", ideempregador_nrinsc)),
                    new XElement(ns + "ideTransmissor", new XElement(ns + "tpInsc", idetransmissor_tpinsc), new XElement(ns + "nrInsc", idetransmissor_nrinsc)),
                    new XElement(ns + "eventos", new XElement(ns + "evento", new XAttribute("Id", lote_eventoid), xml))));
            // DisableFormatting adds no whitespace, so the embedded signed content is not
            // re-indented; XElement.ToString also writes no XML declaration.
            return lote.ToString(SaveOptions.DisableFormatting);
        }
    }
}
