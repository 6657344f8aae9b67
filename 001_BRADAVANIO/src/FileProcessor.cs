using System.IO;

namespace BRADAVAN.IO
{
   public static class FileProcessor
   {
      public static void WriteDataToFile(string data, string filePath)
      {
         StreamWriter writer;
         if (!File.Exists(filePath))
         {
            writer = File.CreateText(filePath);
            writer.WriteLine(data);
            writer.Close();
         }
         else
         {
            writer = File.AppendText(filePath);
            writer.WriteLine(data);
            writer.Close();
         }
      }

      public static byte[] FileToByteArray(string filePath)
      {
         byte[] fileData = null;

         if (File.Exists(filePath))
         {
            FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            BinaryReader binReader = new BinaryReader(fileStream);
            fileData = binReader.ReadBytes((int)fileStream.Length);
            binReader.Close();
            fileStream.Close();
         }

         return fileData;
      }
   }
}
