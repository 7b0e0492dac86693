// Stand-in for the author's System.Fire.Ini.iniHandle: reads an ini file through
// Microsoft.Extensions.Configuration.Ini. handle[Section][Key] goes one level down per index;
// a missing file, section or key gives an empty value.
using System.IO;
using Microsoft.Extensions.Configuration;

namespace System.Fire.Ini
{
    public class iniHandle
    {
        private IConfiguration _config;

        public iniHandle(string FileName)
        {
            _config = new ConfigurationBuilder().AddIniFile(Path.GetFullPath(FileName), true).Build();
        }

        private iniHandle(IConfiguration Config)
        {
            _config = Config;
        }

        public iniHandle this[string Name]
        {
            get
            {
                return new iniHandle(_config.GetSection(Name));
            }
        }

        /// <summary>
        /// The value as a number; 0 when it is missing or not a number.
        /// </summary>
        public ushort UInt16
        {
            get
            {
                ushort value;
                ushort.TryParse((_config as IConfigurationSection)?.Value, out value);
                return value;
            }
        }
    }
}
