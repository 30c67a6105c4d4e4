/*
 * Tests CliClass.GetVersion on DES-encrypted XML files written to temp paths, checking the dotted
 * version it returns or the null it gives on input it cannot read.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using IOUtilsWrapper;
using Xunit;

public class CliClassTests
{
    static string Encrypted( string xml )
    {
        var des = DES.Create();
        des.Key = Encoding.ASCII.GetBytes( "KEY_HERE" );
        string path = Path.GetTempFileName();
        // ECB with PKCS7 padding; the file holds only ciphertext, with no IV stored.
        File.WriteAllBytes( path, des.EncryptEcb( Encoding.ASCII.GetBytes( xml ), PaddingMode.PKCS7 ) );
        return path;
    }

    [Fact]
    public void GetVersionReadsMajorMinorDataVersion()
    {
        string file = Encrypted( "<Market><Version Major=\"4\" Minor=\"5\" DataVersion=\"6\"/></Market>" );
        Assert.Equal( "4.5.6", new CliClass().GetVersion( file ) );
    }

    [Fact]
    public void GetVersionReturnsNullOnFilesItCannotRead()
    {
        Assert.Null( new CliClass().GetVersion( Path.Combine( Path.GetTempPath(), "no-such-market.dat" ) ) );
        // A file that decrypts but has no Version element must also give null.
        Assert.Null( new CliClass().GetVersion( Encrypted( "<Market/>" ) ) );
    }
}
