// The calling program's part and no more: runs one ClassExports function on the given files and
// arguments, prints its output string on standard output and its return code on standard error.
using System;
using System.IO;

namespace eSocialNet.Example
{
    static class Program
    {
        static int Main(string[] a)
        {
            string xml, output;
            int result;
            // The first argument picks the operation. With no arguments an empty string is used,
            // which falls to the usage message and exit code 1.
            switch (a.Length > 0 ? a[0] : "")
            {
                case "valid":
                    result = ClassExports.eSocialValidCertificate(ref a[1], ref a[2], out output);
                    break;
                case "sign":
                    // For "sign" the XML is read from the fourth argument, after the PFX path and
                    // its password.
                    xml = File.ReadAllText(a[3]);
                    result = ClassExports.eSocialSignXML(ref a[1], ref a[2], ref xml, out output);
                    break;
                case "verify":
                    xml = File.ReadAllText(a[1]);
                    result = ClassExports.eSocialVerifySignXML(ref xml, out output);
                    break;
                case "lote":
                    xml = File.ReadAllText(a[1]);
                    // After the file name come, in order, the batch namespace, grupo, the
                    // employer's tpInsc and nrInsc, the transmitter's tpInsc and nrInsc, and the
                    // event Id.
                    result = ClassExports.eSocialPutSignedXMLinLote(ref xml, ref a[2], ref a[3], ref a[4], ref a[5], ref a[6], ref a[7], ref a[8], out output);
                    break;
                case "post":
                    xml = File.ReadAllText(a[4]);
                    result = ClassExports.eSocialPostXML(ref a[1], ref a[2], ref a[3], ref xml, out output);
                    break;
                case "consulta":
                    xml = File.ReadAllText(a[4]);
                    result = ClassExports.eSocialPostConsultaXML(ref a[1], ref a[2], ref a[3], ref xml, out output);
                    break;
                default:
                    Console.Error.WriteLine("usage: valid PFX PASSWORD | sign PFX PASSWORD FILE | verify FILE"
                        + " | lote FILE XMLNS GRUPO TPINSC NRINSC TPINSC NRINSC EVENTOID"
                        + " | post PFX PASSWORD URL FILE | consulta PFX PASSWORD URL FILE");
                    return 1;
            }
            Console.WriteLine(output);
            Console.Error.WriteLine(result);
            // The exported functions return 1 on success and -1 on failure. Only 1 becomes process
            // exit code 0.
            return result == 1 ? 0 : 1;
        }
    }
}
