/*
 * Binds one fixed file path and reads or replaces that file's whole contents. A file that does not
 * exist reads back as an empty string rather than raising an error, and every write overwrites the
 * previous contents instead of adding to them.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace CAN_Master.Handlers
{
    public class FileHandler
    {
        private string FilePath { get; set; }

        public FileHandler(string filePath)
        {
            FilePath = filePath;
        }

        public async Task WriteToFileAsync(string content)
        {
            // Opening with append false creates the file if it is missing and truncates it if it
            // exists, so a write of "" leaves an empty file.
            using (StreamWriter writer = new StreamWriter(FilePath, false)) // Set 'append' to false
            {
                await writer.WriteAsync(content);
            }
        }

        public async Task<string> ReadFromFileAsync()
        {
            string content = string.Empty;
            // Only a missing file is turned into an empty result. Other I/O errors, such as a
            // locked file or a missing directory, still throw to the caller.
            if (!File.Exists(FilePath))
            {
                return string.Empty;
            }
            using (StreamReader reader = new StreamReader(FilePath))
            {
                content = await reader.ReadToEndAsync();
            }

            return content;
        }

        /// <summary>
        /// This is the synchronous twin of ReadFromFileAsync; the SessionHelper getters use this
        /// version before awaiting decryption.
        /// </summary>
        public string ReadFromFile()
        {
            // Define the content variable
            string content = string.Empty;

            // Check if the file exists
            if (!File.Exists(FilePath))
            {
                return string.Empty;
            }

            // Read the file synchronously
            using (StreamReader reader = new StreamReader(FilePath))
            {
                content = reader.ReadToEnd();
            }

            return content;
        }
    }
}
