namespace CAN_Master.Profile
{
    /// <summary>
    /// A settings file of named sections, each holding named entries.
    /// </summary>
    public abstract class Profile
    {
        /// <summary>
        /// Path of the file the entries are read from and written to.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Returns the value of the entry, or null when the section or entry is missing.
        /// </summary>
        public abstract object GetValue(string section, string entry);

        /// <summary>
        /// Stores the value of the entry, creating the section when needed; a null value removes the entry.
        /// </summary>
        public abstract void SetValue(string section, string entry, object value);

        /// <summary>
        /// Returns the entry as a number, or the default when it is missing or not a number.
        /// </summary>
        public int GetValue(string section, string entry, int defaultValue)
        {
            object value = GetValue(section, entry);
            int result;
            return value != null && int.TryParse(value.ToString(), out result) ? result : defaultValue;
        }
    }
}
