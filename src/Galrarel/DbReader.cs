/*
 * Reads a file like FileReader, then passes the decoded text and pwd to AES_decrypt and returns
 * its result.
 */
using System.Text;

namespace Galrarel
{
  public class DbReader : FileReader
  {
		public DbReader(string path, string name) : base(path, name) { }

		public override string GetString(Encoding enc, string pwd)
		{
			var decryptor = new sample_visual_c_sharp_aes256_imcore_net.AES256Cipher();
			return decryptor.AES_decrypt(GetString(enc), pwd);
		}
	}
}
