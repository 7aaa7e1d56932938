/*
 * Keeps one lazily created ConfigXml for the process, loaded from a file in the working directory,
 * and offers typed get and add calls keyed by category, section and key. The first GetData or
 * AddData call loads the file and registers a process-exit handler, so Flush writes changes back
 * when the process ends. FileExists and Flush never create the instance.
 */
using System;
using System.IO;

namespace Configuration.Xml
{
    public static class Config
    {
        // File definition location
        private const ConfigXml.FileType fileType = ConfigXml.FileType.Xml;
        private const string fileName = "XCD2_Config.xml";
        /// <summary>
        /// Null until the first get or add call. Flush returns without saving while it is null.
        /// </summary>
        private static ConfigXml configXml;

        private static void CreateInstance()
        {
            // Config File
            configXml = new ConfigXml();
            configXml.LoadFromFile(fileName, fileType);
            // Subscribed only here, and this method runs only while configXml is null, so the
            // exit-time save is registered once and only if the instance was created.
            AppDomain.CurrentDomain.ProcessExit += new EventHandler(ConfigDestructor);            
        }

        public static bool FileExists()
        {
            return File.Exists(fileName);
        }

        private static void ConfigDestructor(object sender, EventArgs e)
        {
            Flush();
        }

        // GET
        public static string GetData(string Category, string Section, string Key, string DefaultValue)
        {
            if (configXml == null)
                CreateInstance();
            
            return configXml.GetValue(Category, Section, Key, DefaultValue);
        }

        public static bool GetData(string Category, string Section, string Key, bool DefaultValue)
        {
            string Value = GetData(Category, Section, Key, DefaultValue.ToString());
            // The default goes through ToString and back, e.g. true becomes "True".
            // Convert.ToBoolean throws FormatException for stored text other than true or false in
            // any letter case.
            return Convert.ToBoolean(Value);
        }

        public static int GetData(string Category, string Section, string Key, int DefaultValue)
        {
            string Value = GetData(Category, Section, Key, DefaultValue.ToString());
            // Convert.ToInt32 throws FormatException for non-numeric text and OverflowException
            // outside the int range.
            return Convert.ToInt32(Value);
        }        

        // SET
        public static void AddData(string Category, string Section, string Key, string Value, bool OverwriteExisting = true)
        {
            if (configXml == null)
                CreateInstance();
            
            configXml.AddValue(Category, Section, Key, Value, OverwriteExisting);            
        }

        public static void AddData(string Category, string Section, string Key, bool Value, bool OverwriteExisting = true)
        {
            AddData(Category, Section, Key, Value.ToString(), OverwriteExisting);
        }

        public static void AddData(string Category, string Section, string Key, int Value, bool OverwriteExisting = true)
        {
            AddData(Category, Section, Key, Value.ToString(), OverwriteExisting);
        }

        // SAVE        
        internal static void Flush()
        {
            if (configXml == null)
                return;
            
            // A failure to save is swallowed, so nothing propagates out of the process-exit
            // handler that also calls this.
            try
            {
                configXml.Save(fileName, fileType);
            }
            catch (Exception) { }
        }
    }    
}
