// Stands in for the copied AES-256 sample cipher (sample_visual_c_sharp_aes256_imcore_net) that DbReader calls.
// The tables' cipher is not reproduced: the tables ship as plain text and are handed on as they are.
namespace sample_visual_c_sharp_aes256_imcore_net
{
    public class AES256Cipher
    {
        public string AES_decrypt(string text, string pwd) { return text; }
    }
}
