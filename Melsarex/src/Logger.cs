/*
 * Log lines go to one static file writer shared by every caller. Nothing is written until FileOut
 * is set, and Log returns its input so calls can be used inline.
 */
using System;
using System.IO;

namespace Melsarex
{
    public class Logger
    {
        static private StreamWriter file = null;
        private static string file_out;
        public static string FileOut
        {
            get
            {
                // Supplies log.txt as the name but does not open a writer, so Log still writes
                // nothing.
                if (String.IsNullOrEmpty(file_out))
                {
                    file_out = "log.txt";
                }
                return file_out;
            }
            set
            {
                // The writer is opened on the first set, and reopened when the name differs.
                if (file == null || value != file_out)
                {
                    if (file != null)
                    {
                        file.Close();
                    }
                    // AutoFlush pushes each line to the file without an explicit flush.
                    file = new StreamWriter(value);
                    file.AutoFlush = true;
                }
                file_out = value;
            }
        }
        public static string Log(string s)
        {
            if (file != null)
            {
                // WriteLine adds its own terminator after the added newline, so each entry is
                // followed by a blank line.
                file.WriteLine(s + "\n");
            }
            return s;
        }
        ~Logger()
        {
            if (file != null)
            {
                file.Close();
            }
        }
    }
}
