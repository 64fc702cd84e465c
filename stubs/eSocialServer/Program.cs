// Stand-in for the eSocial web services (ServicoEnviarLoteEventos and ServicoConsultarLoteEventos),
// which are government servers that cannot be reached here. HTTPS on localhost with a client
// certificate required, SOAP 1.1; every answer is computed from the request, batches are kept in memory.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Linq;
using Microsoft.AspNetCore.Server.Kestrel.Https;

var key = RSA.Create(2048);
// A new subject for each start: Mono's trust store names its files by the subject, and a second
// certificate with the same subject would take the place of the first.
var request = new CertificateRequest($"CN=localhost, O=eSocialServer {Guid.NewGuid():N}", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
var san = new SubjectAlternativeNameBuilder();
san.AddDnsName("localhost");
request.CertificateExtensions.Add(san.Build());
var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
var pemFile = Path.Combine(Path.GetTempPath(), $"eSocialServer-{Environment.ProcessId}.crt");
File.WriteAllText(pemFile, certificate.ExportCertificatePem());
Console.WriteLine($"Certificate: {pemFile}");

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.ConfigureKestrel(kestrel => kestrel.ConfigureHttpsDefaults(https =>
{
    https.ServerCertificate = certificate;
    https.ClientCertificateMode = ClientCertificateMode.RequireCertificate;
    // This stub accepts any client certificate without checking its issuer or chain. The eSocial
    // servers accept only certificates issued under ICP-Brasil.
    https.AllowAnyClientCertificate();
}));
var app = builder.Build();

XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
XNamespace envio = "http://www.esocial.gov.br/schema/lote/eventos/envio/retornoEnvio/v1_1_0";
XNamespace processamento = "http://www.esocial.gov.br/schema/lote/eventos/envio/retornoProcessamento/v1_3_0";
XNamespace consulta = "http://www.esocial.gov.br/schema/lote/eventos/envio/consulta/retornoProcessamento/v1_0_0";
var lotes = new ConcurrentDictionary<string, List<XElement>>();
long ultimoLote = 0;

XElement Status(XNamespace ns, int codigo, string descricao) =>
    new XElement(ns + "status", new XElement(ns + "cdResposta", codigo), new XElement(ns + "descResposta", descricao));

XElement Enviar(XElement eSocial)
{
    var lote = eSocial.Elements().Single(e => e.Name.LocalName == "envioLoteEventos");
    var ns = lote.Name.Namespace;
    XElement Ide(string name) => new XElement(envio + name,
        lote.Element(ns + name)?.Elements().Select(e => new XElement(envio + e.Name.LocalName, e.Value)));
    var retorno = new XElement(envio + "retornoEnvioLoteEventos", Ide("ideEmpregador"), Ide("ideTransmissor"));
    var eventos = lote.Element(ns + "eventos")?.Elements(ns + "evento").ToList() ?? new List<XElement>();
    if (eventos.Count == 0)
    {
        retorno.Add(Status(envio, 401, "Lote Incorreto - O lote não contém nenhum evento."));
    }
    else
    {
        var protocolo = $"1.1.{DateTime.Now:yyyyMM}.{Interlocked.Increment(ref ultimoLote):D19}";
        lotes[protocolo] = eventos;
        retorno.Add(Status(envio, 201, "Lote Recebido com Sucesso"), new XElement(envio + "dadosRecepcaoLote",
            new XElement(envio + "dhRecepcao", DateTime.Now.ToString("s")), new XElement(envio + "protocoloEnvio", protocolo)));
    }
    return new XElement(envio + "eSocial", retorno);
}

bool Assinado(XElement evento)
{
    var document = new XmlDocument();
    document.LoadXml(evento.Elements().Single().ToString(SaveOptions.DisableFormatting));
    var signedXml = new SignedXml(document);
    var signature = document.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
    if (signature.Count == 0) return false;
    signedXml.LoadXml((XmlElement)signature[0]);
    return signedXml.CheckSignature();
}

XElement Consultar(XElement eSocial)
{
    var protocolo = eSocial.Element(consulta + "consultaLoteEventos")?.Element(consulta + "protocoloEnvio")?.Value ?? "";
    var retorno = new XElement(processamento + "retornoProcessamentoLoteEventos");
    if (!lotes.TryGetValue(protocolo, out var eventos))
    {
        retorno.Add(Status(processamento, 501, $"Solicitação de consulta incorreta - protocolo {protocolo} não encontrado."));
    }
    else
    {
        // The batch is reported as processed as soon as it is queried. Only each event's signature
        // is checked, with no schema or content checks of the kind the eSocial service applies.
        retorno.Add(Status(processamento, 201, "Lote processado com sucesso"),
            new XElement(processamento + "dadosRecepcaoLote", new XElement(processamento + "protocoloEnvio", protocolo)),
            new XElement(processamento + "retornoEventos", eventos.Select(evento => new XElement(processamento + "evento",
                new XAttribute("Id", (string)evento.Attribute("Id") ?? ""),
                Assinado(evento) ? Status(processamento, 201, "Sucesso.") : Status(processamento, 401, "Assinatura do evento inválida.")))));
    }
    return new XElement(processamento + "eSocial", retorno);
}

app.MapPost("/{**path}", async (HttpContext context) =>
{
    var envelope = await XDocument.LoadAsync(context.Request.Body, LoadOptions.None, context.RequestAborted);
    var operacao = envelope.Root.Element(soap + "Body").Elements().Single();
    var argumento = operacao.Elements().Single().Elements().Single();
    var resultado = operacao.Name.LocalName switch
    {
        "EnviarLoteEventos" => Enviar(argumento),
        "ConsultarLoteEventos" => Consultar(argumento),
        _ => throw new InvalidOperationException($"Operação desconhecida: {operacao.Name}")
    };
    var ns = operacao.Name.Namespace;
    var resposta = new XDocument(new XElement(soap + "Envelope", new XElement(soap + "Body",
        new XElement(ns + (operacao.Name.LocalName + "Response"), new XElement(ns + (operacao.Name.LocalName + "Result"), resultado)))));
    context.Response.ContentType = "text/xml; charset=utf-8";
    await context.Response.WriteAsync(resposta.ToString(SaveOptions.DisableFormatting));
});

app.Run();
