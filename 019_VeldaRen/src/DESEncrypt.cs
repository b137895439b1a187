/*
 * Encrypts and decrypts strings with DES. Encrypt turns the text into bytes with Encoding.Default,
 * pushes them through a CryptoStream into a MemoryStream, and returns the result as Base64.
 * Decrypt reverses each of those steps. Both methods take their key material from the ASCII bytes
 * of sKey, so a text decrypts only with the sKey that encrypted it.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace VeldaRen
{
    public class DESEncrypt
    {
        public DESEncrypt()
        {

        }

        public static string Encrypt(string str, string sKey)
        {
            System.Security.Cryptography.DESCryptoServiceProvider DES = new System.Security.Cryptography.DESCryptoServiceProvider();
            MemoryStream Str = new MemoryStream();
            byte[] inputByteArray;
            CryptoStream Encryptstream;

            inputByteArray = Encoding.Default.GetBytes(str);
            // A DES key is 8 bytes, so sKey must be exactly 8 ASCII characters; any other length
            // makes the setter throw, and nothing here catches it.
            DES.Key = ASCIIEncoding.ASCII.GetBytes(sKey);//与解密密钥相同                                       
            DES.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
            Encryptstream = new CryptoStream((System.IO.Stream)Str, DES.CreateEncryptor(),
            System.Security.Cryptography.CryptoStreamMode.Write);
            Encryptstream.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock writes the padded last block; without it the output would be missing
            // that block.
            Encryptstream.FlushFinalBlock();
            return Convert.ToBase64String(Str.ToArray()); //返回加密后的字符串 
        }
        public static string Decrypt(string pToDecrypt, string sKey)
        {
            System.Security.Cryptography.DESCryptoServiceProvider DES = new System.Security.Cryptography.DESCryptoServiceProvider();
            MemoryStream Str1 = new MemoryStream();
            //解密
            byte[] inputByteArray = Convert.FromBase64String(pToDecrypt);
            DES.Key = ASCIIEncoding.ASCII.GetBytes(sKey);                                        //与加密时是相同的密钥                                                                     
            DES.IV = ASCIIEncoding.ASCII.GetBytes(sKey); 
            CryptoStream Decryptstream = new CryptoStream((System.IO.Stream)Str1, DES.CreateDecryptor(), CryptoStreamMode.Write);           
            Decryptstream.Write(inputByteArray, 0, inputByteArray.Length);
            // A wrong key or corrupted data makes this throw when the padding fails to check out,
            // and input that isn't Base64 throws earlier in FromBase64String.
            Decryptstream.FlushFinalBlock();
            return Encoding.Default.GetString(Str1.ToArray()); //返回解密后的字符串 

        }
    }
}
