using System;
using System.IO;
using VeldaRen;

namespace Examples
{
    /// <summary>019: `VeldaRen <folder> <text> [8-char key]` writes the text to an INI file and reads it back,
    /// zips the folder and unzips it elsewhere, and encrypts and decrypts the text with DES.</summary>
    public static class VeldaRenExample
    {
        public static int Run(string[] args)
        {
            if (args.Length < 2 || !Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: Examples VeldaRen <folder> <text> [8-char key]");
                return 2;
            }
            // The default key has eight characters, as the usage asks. Errors from DESEncrypt are
            // caught below.
            string folder = args[0], text = args[1], key = args.Length > 2 ? args[2] : "VeldaRen";
            // A fresh GUID-named folder keeps runs apart. It is not deleted here.
            string work = Path.Combine(Path.GetTempPath(), "VeldaRenExample-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);

            string iniPath = Path.Combine(work, "example.ini");
            var ini = new IniUtil(iniPath);
            ini.Write("Example", "Text", text);
            // Length is written as an int and read back through the ref int overload.
            ini.Write("Example", "Length", text.Length);
            int length = 0;
            ini.Read("Example", "Length", ref length);
            Console.WriteLine("INI {0}: Text = {1}, Length = {2}", iniPath, ini.Read("Example", "Text"), length);

            // The zip takes the folder's name after a trailing separator is trimmed: "C:\data\"
            // gives "data.zip".
            string zip = Path.Combine(work, Path.GetFileName(Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar)) + ".zip");
            string unzipped = Path.Combine(work, "unzipped");
            bool zipped = ZipUtil.ZipFile(folder, zip);
            Console.WriteLine("zip {0}: {1}, {2} bytes", zip, zipped, zipped ? new FileInfo(zip).Length : 0);
            if (!ZipUtil.UnZipFile(zip, unzipped))
            {
                Console.Error.WriteLine("unzip failed: " + ZipUtil.sLastError);
                return 1;
            }
            foreach (string file in Directory.GetFiles(unzipped, "*", SearchOption.AllDirectories))
            {
                // Each path is printed relative to the unzip folder by cutting off its prefix and
                // the separator.
                Console.WriteLine("  unzipped {0} ({1} bytes)", file.Substring(unzipped.Length + 1), new FileInfo(file).Length);
            }

            try
            {
                string secret = DESEncrypt.Encrypt(text, key);
                Console.WriteLine("DES key {0}: {1} -> {2}", key, secret, DESEncrypt.Decrypt(secret, key));
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("DES failed: " + ex.Message);
                return 1;
            }
            return 0;
        }
    }
}
