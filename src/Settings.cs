/*
 * Keeps the application's settings as string key/value pairs in the appSettings section of the
 * executable's configuration file, with typed properties for language, window title and icon,
 * feature switches, curve width and curve colors. Every property goes through one of four private
 * helpers. Each helper first calls CreateKeyIfNotExist, so reading a key that is not in the file
 * writes its default there and saves at once. Setters change the value held in Config, save only
 * modified sections, and refresh the appSettings section. Colors are stored as three
 * space-separated decimal numbers and turned into opaque Color values when read.
 */
using System;
using System.Configuration;
using System.Drawing;

namespace MiriLia
{
    public class Settings
    {
        /// <summary>
        /// Reads and writes both go through this object: under Mono, RefreshSection does not reload
        /// ConfigurationManager.AppSettings, so a key written here would read back as null.
        /// </summary>
        private Configuration Config;

        // appearance - voltage curve color - 30 144 255
        private const String VoltageDefaultColor = "30 144 255";
        // appearance - current curve color - 255 99 71
        private const String CurrentDefaultColor = "255 99 71";
        // appearance - energy proportion curve color - 0 128 0
        private const String EnergyProportionDefaultColor = "0 128 0";

        /// <summary>
        /// 构造函数
        /// </summary>
        ///
        public Settings()
        {
            // Opened once and kept for the object's lifetime, so later reads see values written
            // earlier through the same object without reloading the file.
            Config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // This test reads the process-wide AppSettings rather than Config. CreateKeyIfNotExist
            // checks Config again, so the file is written only when the key is really missing.
            if (ConfigurationManager.AppSettings["ConfigurationExist"] != "True")
            {
                CreateKeyIfNotExist("ConfigurationExist", "True");
            }
        }

        /// <summary>
        /// 如果不存在，则设置初始化值
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        private void CreateKeyIfNotExist(string key, string defaultValue)
        {
            // An existing key is never overwritten, so a stored value always wins over the default
            // passed by the caller.
            if (Config.AppSettings.Settings[key] == null)
            {
                Config.AppSettings.Settings.Add(key, defaultValue);
                Config.Save(ConfigurationSaveMode.Modified);
                // Refreshing keeps ConfigurationManager.AppSettings, which the constructor reads,
                // in step with the file just saved.
                ConfigurationManager.RefreshSection("appSettings");
            }
        }

        /// <summary>
        /// 获取bool类型配置项
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultVal"></param>
        /// <returns></returns>
        private bool GetBooleanSetting(string key, bool defaultVal)
        {
            // bool.ToString yields "True" or "False", the same spellings that SetBooleanSetting
            // writes.
            CreateKeyIfNotExist(key, defaultVal.ToString());
            var storedValue = Config.AppSettings.Settings[key].Value;
            // The match is exact and case-sensitive: a hand-edited "true", "1" or empty value
            // reads as false.
            if (storedValue == "True")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置bool类型配置项
        /// </summary>
        /// <param name="key"></param>
        /// <param name="setVal"></param>
        private void SetBooleanSetting(string key, bool setVal)
        {
            // If the key is new, this already saves setVal once. The lines below then assign the
            // same value and save a second time.
            CreateKeyIfNotExist(key, setVal.ToString());
            if (setVal)
            {
                Config.AppSettings.Settings[key].Value = "True";
            }
            else
            {
                Config.AppSettings.Settings[key].Value = "False";
            }
            // Modified mode writes only the sections changed through Config, leaving the rest of
            // the file as it is.
            Config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }
        /// <summary>
        /// 获取string类型配置项
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private string GetStringSetting(string key, string value)
        {
            CreateKeyIfNotExist(key, value);
            // The result is whatever text the file holds. No check is made here, so callers such
            // as CurveWidth get the raw string.
            return Config.AppSettings.Settings[key].Value;
        }
        /// <summary>
        /// 设置string类型配置项
        /// </summary>
        /// <param name="key"></param>
        /// <param name="setVal"></param>
        private void SetStringSetting(string key, string setVal)
        {
            CreateKeyIfNotExist(key, setVal);
            // Assigning through Config rather than ConfigurationManager is what lets the next get
            // return this value at once.
            Config.AppSettings.Settings[key].Value = setVal;
            Config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }

        public string Language
        {
            get { return GetStringSetting("Language", "Auto"); }
            set { SetStringSetting("Language", value); }
        }

        public string LogoImage
        {
            get { return GetStringSetting("LogoImage", "POWERZ.png"); }
            set { SetStringSetting("LogoImage", value); }
        }

        public string ApplicationTitle
        {
            //获得配置项

            get { return GetStringSetting("ApplicationTitle", "BelroVex POWER-Z KT Series V1.79.0"); }
            set { SetStringSetting("ApplicationTitle", value); }
        }

        public string ApplicationIcon
        {
            get { return GetStringSetting("ApplicationIcon", "POWERZ.png"); }
            //设置配置项
            set { SetStringSetting("ApplicationIcon", value); }
        }

        public string OfficialWebsite
        {
            get { return GetStringSetting("OfficialWebsite", "http://www.brivivik.example/wp/archives/category/power_z"); }
            //设置配置项
            set { SetStringSetting("OfficialWebsite", value); }
        }

        public bool IsGoodCRCEnabled
        {
            get { return GetBooleanSetting("IsGoodCRCEnabled", true); }
            set { SetBooleanSetting("IsGoodCRCEnabled", value); }
        }



        public bool IsForceCOMPortEnabled
        {
            get { return GetBooleanSetting("IsForceCOMPortEnabled", false); }
            set { SetBooleanSetting("IsForceCOMPortEnabled", value); }
        }

        public bool IsEnergyProportionCurveEnabled
        {
            get { return GetBooleanSetting("IsEnergyProportionCurveEnabled", true); }
            set { SetBooleanSetting("IsEnergyProportionCurveEnabled", value); }
        }

        public bool IsVoltageCurveEnabled
        {
            get { return GetBooleanSetting("IsVoltageCurveEnabled", true); }
            set { SetBooleanSetting("IsVoltageCurveEnabled", value); }
        }

        public bool IsCurrentCurveEnabled
        {
            get { return GetBooleanSetting("IsCurrentCurveEnabled", true); }
            set { SetBooleanSetting("IsCurrentCurveEnabled", value); }
        }

        /// <summary>
        /// Kept as text with default "2". Parsing it into a number is left to the caller.
        /// </summary>
        public String CurveWidth
        {
            get { return GetStringSetting("CurveWidth", "2"); }
            set { SetStringSetting("CurveWidth", value); }
        }

        /// <summary>
        /// 读取颜色设置
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public Color ColorFromString(String str)
        {
            // Splits on single spaces only. "30 144 255" gives "30", "144", "255". A double space
            // gives an empty part, which Convert.ToInt32 rejects with a FormatException.
            String[] values = str.Split(' ');
            // Fewer than three parts throw IndexOutOfRangeException. A part outside 0–255 makes
            // FromArgb throw. Alpha is always 255.
            return Color.FromArgb(Convert.ToInt32(values[0]), Convert.ToInt32(values[1]), Convert.ToInt32(values[2]));
        }

        /// <summary>
        /// 储存颜色设置
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public String ColorToString(Color color)
        {
            // Alpha is dropped. A half-transparent color saved here reads back fully opaque, for
            // example R30 G144 B255 becomes "30 144 255".
            return String.Format("{0} {1} {2}", color.R, color.G, color.B);
        }

        public Color VoltageCurveColor
        {
            // On first read the default string is written to the file before it is parsed, so a
            // bad stored value throws on every later read until it is fixed or restored.
            get { return ColorFromString(GetStringSetting("VoltageCurveColor", VoltageDefaultColor)); }
            set { SetStringSetting("VoltageCurveColor", ColorToString(value)); }
        }

        public void VoltageCurveColorRestoreDefault()
        {
            // Parsing the default and formatting it again in the setter stores exactly the default
            // string, replacing any broken value.
            VoltageCurveColor = ColorFromString(VoltageDefaultColor);
        }

        public Color CurrentCurveColor
        {
            get { return ColorFromString(GetStringSetting("CurrentCurveColor", CurrentDefaultColor)); }
            set { SetStringSetting("CurrentCurveColor", ColorToString(value)); }
        }

        public void CurrentCurveColorRestoreDefault()
        {
            CurrentCurveColor = ColorFromString(CurrentDefaultColor);
        }

        public Color EnergyProportionColor
        {
            get { return ColorFromString(GetStringSetting("EnergyProportionColor", EnergyProportionDefaultColor)); }
            set { SetStringSetting("EnergyProportionColor", ColorToString(value)); }
        }

        public void EnergyProportionColorRestoreDefault()
        {
            // Like the other two restore methods, this saves the file at once and refreshes
            // appSettings.
            EnergyProportionColor = ColorFromString(EnergyProportionDefaultColor);
        }


    }
}
