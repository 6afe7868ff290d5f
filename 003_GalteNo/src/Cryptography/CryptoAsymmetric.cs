using System.Security.Cryptography;
using System.Text;

namespace GalteNo.Cryptography;

/// <summary>
/// Encrypts login values for the back-office server: RSA-OAEP with SHA-256 under the server's public key,
/// Base64 output. Only the server holds the matching private key.
/// </summary>
public static class CryptoAsymmetric
{
    private const string ServerPublicKey = """
-----BEGIN PUBLIC KEY-----
MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAtN5vDazsglIivWldPw/U
JW7g7U/2ELYVVYEusDpZgzg8V56XeNI86M5Ye0zwRB4q9WYvnNkEFdq7D+2sD1jT
U6uuRsXPmoyRqDzEdVlqjhtZczjSh1paAJU7BRP+2DmM4gwaD/lapzcT3EOMGwgm
NxGwxuoG0+rjj9wgd7wesGzxHgD1Sl6vqSdeQdhMXzuDIMXBwTPGGF21F0wCGY40
2TuoQiW54BVx4O5uDA1Sop/8YRkhHmI6fF9kSUCpZ/c/X5nXGAxmM+3Mh6OUTmWI
hmXExMJNR185+i2ZHQ1Di0fuY/ZFMlWKUN5fRCJiImFpqSFe9wfyuBEWSVP+xuYb
4QIDAQAB
-----END PUBLIC KEY-----
""";

    public static string Encrypt(string plain)
    {
        using var rsa = RSA.Create();
        rsa.ImportFromPem(ServerPublicKey);
        return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(plain ?? string.Empty), RSAEncryptionPadding.OaepSHA256));
    }
}
