/*
 * Reads a DES-encrypted XML file and returns its version as "Major.Minor.DataVersion", or null on
 * any failure. The file is opened, wrapped in a decrypting stream, parsed as XML, and the stream
 * is closed in a finally block.
 */
using System;
using System.Xml.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace IOUtilsWrapper
{
    public class CliClass
    {
        public string GetVersion( string filename )
        {
            CryptoStream cryptoStream = null;

            try
            {

                string originalKey = "KEY_HERE";
                var encoding = new ASCIIEncoding();
                byte[] KeyBytes = encoding.GetBytes( originalKey );
                // Key and IV are the same ASCII bytes; DES needs an 8-byte key, so a key string of
                // another length makes CreateDecryptor throw, and ECB mode ignores the IV.
                byte[] IVBytes = encoding.GetBytes( originalKey );
                FileStream encryptedFileStream = null;
                try
                {
                    encryptedFileStream = new FileStream( filename, FileMode.Open, FileAccess.Read );
                    Console.WriteLine( "Decrypted {0} file opened successfully", filename );
                }
                catch ( Exception e )
                {
                    throw new Exception( "Failed to open filestream with error: " + e.Message );
                }

                try
                {
                    Console.WriteLine( "Instantiate DESCryptoServiceProvider & CryptoStream, decrypting {0}...", filename );
                    DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                    des.Padding = PaddingMode.PKCS7;
                    des.Mode = CipherMode.ECB;

                    cryptoStream = new CryptoStream( encryptedFileStream, des.CreateDecryptor( KeyBytes, IVBytes ), CryptoStreamMode.Read );
                }
                catch ( Exception e )
                {
                    // The file stream is closed here because cryptoStream is still null, so the
                    // finally block cannot close it.
                    encryptedFileStream.Close();
                    throw new Exception( "Failed to create DES Symmetric CryptoStream with error: " + e.Message );
                }

                // Wrong key or bad padding surfaces while reading here, caught below.
                var xdoc = XDocument.Load( cryptoStream );
                var version = xdoc.Element( "Market" ).Element( "Version" );
                // Attributes Major="2", Minor="1", DataVersion="7" give "2.1.7"; a missing element
                // or attribute throws NullReferenceException.
                string versionID = version.Attribute( "Major" ).Value + "." + version.Attribute( "Minor" ).Value + "." + version.Attribute( "DataVersion" ).Value;
                Console.WriteLine( "Major=" + version.Attribute( "Major" ).Value );
                Console.WriteLine( "Minor=" + version.Attribute( "Minor" ).Value );
                Console.WriteLine( "DataVersion=" + version.Attribute( "DataVersion" ).Value );
                return versionID;
            }
            catch ( Exception ex )
            {
                // Every failure, including the wrapped ones above, is only printed and ends in the
                // null return.
                Console.WriteLine( ex.Message );
            }
            finally
            {
                Console.WriteLine( "Closing the decrypter stream..." );
                if ( cryptoStream != null )
                {
                    // Closing the CryptoStream also closes the underlying file stream.
                    cryptoStream.Close();
                }
            }

            return null;
        }
    }

    

}
