/*
 * Appends text lines to a file and reads a whole file into a byte array, opening and closing the
 * file within each call.
 */
using System.IO;

namespace BRADAVAN.IO
{
   public static class FileProcessor
   {
      public static void WriteDataToFile(string data, string filePath)
      {
         // A missing file is created first; either branch writes data followed by a line
         // terminator.
         if (!File.Exists(filePath))
         {
            using (StreamWriter writer = File.CreateText(filePath))
            {
               writer.WriteLine(data);
            }
         }
         else
         {
            using (StreamWriter writer = File.AppendText(filePath))
            {
               writer.WriteLine(data);
            }
         }
      }

      public static byte[] FileToByteArray(string filePath)
      {
         byte[] fileData = null;

         if (File.Exists(filePath))
         {
            using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            using (BinaryReader binReader = new BinaryReader(fileStream))
            {
               fileData = binReader.ReadBytes((int)fileStream.Length);
            }
         }

         // Callers get null, not an empty array, when the file does not exist.
         return fileData;
      }
   }
}
