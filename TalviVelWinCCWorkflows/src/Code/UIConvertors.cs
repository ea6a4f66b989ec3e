/*
 * WPF value converters that turn bound data into text, cursors, booleans, styles and images,
 * followed by extension methods for collections and string-keyed dictionaries. BaseConverter and
 * BaseMultiConverter return null when any input is DependencyProperty.UnsetValue and otherwise
 * hand the input to Translate, which each subclass overrides. ConvertBack throws unless
 * overridden, and only EnumMatchToBooleanConverter overrides it, so every other converter suits
 * one-way bindings only. SafesetFormatter and SafesetLocationConverter override Convert itself so
 * they can work with some inputs unset. ImageSourceConverter keeps a static icon cache that its
 * first GetImageForNode call fills from SharedResource.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TalviVel.UI.Shared.Business.Agents.Vsphere;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.Utility;
using TalviVel.UI.Shared.Windows;

namespace TalviVel.WinCC.Workflows.Code
{
    #region Base Converters
    /// <summary>
    /// Base class for single-value converters: subclasses override only Translate and never see
    /// DependencyProperty.UnsetValue.
    /// </summary>
    public class BaseConverter : IValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // UnsetValue arrives while a binding source is not yet resolved; it becomes null so
            // Translate never has to test for it.
            if (value == DependencyProperty.UnsetValue)
            {
                return null;
            }

            return Translate(value, parameter);
        }

        /// <summary>
        /// A subclass that does not override this throws on its first conversion, naming the
        /// concrete type in the message.
        /// </summary>
        protected virtual object Translate(object value, object parameter)
        {
            throw new NotImplementedException("'Translate' method for '" + this.GetType().Name + "' is not implemented!");
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("'ConvertBack' method for '" + this.GetType().Name + "' is not implemented!");
        }
    }
    #endregion
    #region Base Multi Converters
    /// <summary>
    /// Base class for multi-value converters: if even one of the values is UnsetValue, the whole
    /// result is null and Translate is skipped.
    /// </summary>
    public class BaseMultiConverter : IMultiValueConverter
    {
        public virtual object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // One unset value out of several is enough to give null, so Translate may index values
            // without checking for UnsetValue.
            foreach (object value in values)
            {
                if (value == DependencyProperty.UnsetValue)
                {
                    return null;
                }
            }
            return Translate(values, parameter);
        }

        protected virtual object Translate(object[] values, object parameter)
        {
            throw new NotImplementedException("'Translate' method for '" + this.GetType().Name + "' is not implemented!");
        }

        public virtual object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("'ConvertBack' method for '" + this.GetType().Name + "' is not implemented!");
        }
    }
    #endregion
    #region Converters
    /// <summary>
    /// Lets radio buttons share one enum property: each button passes its enum member name as the
    /// converter parameter.
    /// </summary>
    public class EnumMatchToBooleanConverter : BaseConverter
    {
        protected override object Translate(object value, object parameter)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            // Values are compared by name, not by number. For example, a value whose ToString is
            // "Vault" with the parameter "vault" gives true, because the case-insensitive compare
            // ignores the case difference.
            string enumValue = value.ToString();
            string targetValue = parameter.ToString();
            
            return enumValue.Equals(targetValue, StringComparison.InvariantCultureIgnoreCase);
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        { // USED WHEN THE RADIOS ARE BOUND TO AN ENUMERATOR
            // A null value or null parameter throws ArgumentNullException, in both directions.
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            bool useValue = (bool)value;
            string targetValue = parameter.ToString();
            // Only a checked button writes back: its parameter text is parsed into the binding's
            // target enum type. An unchecked button yields null.
            if (useValue)
            {
                // This Enum.Parse overload is case-sensitive, unlike the compare in Translate, so
                // the parameter must match the member name exactly.
                return Enum.Parse(targetType, targetValue);
            }

            return null;
        }
    }

    /// <summary>
    /// Shows SQL Server default-instance identifiers as "&lt;Default&gt;" and passes any other
    /// instance name through unchanged.
    /// </summary>
    public class DisplaySqlNameConverter : BaseConverter
    {
        string[][] pairs = {
                                  new string[2] { "$DEF$", "<Default>" },
                                  new string[2] { "MSSQLSERVER", "<Default>" }
                              };

        /// <summary>
        /// Built from pairs in the constructor. Lookups are case-sensitive, so "mssqlserver" in
        /// lower case is not mapped.
        /// </summary>
        Dictionary<string, string> dictionary = new Dictionary<string, string>();

        public DisplaySqlNameConverter()
        {
            foreach (string[] pair in pairs)
            {
                dictionary[pair[0]] = pair[1];
            }
        }

        protected override object Translate(object value, object parameter)
        {
            // Null is looked up as "", which matches no key, so a null value comes back as null.
            if (!dictionary.ContainsKey((value ?? "").ToString()))
            {
                return value;
            }
            return dictionary[(value ?? "").ToString()];
        }
    }

    internal class AppStyleConverter : BaseConverter
    {
        /// <summary>
        /// Ignores the value and parameter; a fresh ResourceDictionary is loaded from the theme
        /// file on every conversion.
        /// </summary>
        protected override object Translate(object value, object parameter)
        {
            ResourceDictionary _appStyles = new ResourceDictionary();

            // The pack URI is built from the name of the assembly that contains this class, so the
            // theme file is resolved inside that assembly.
            string dllExecuting = this.GetType().Assembly.GetName().Name;

            _appStyles.Source = new Uri("/" + dllExecuting + ";component/Themes/WizardGeneralResources.xaml", UriKind.Relative);

            // XP Compatability
            if (System.Environment.OSVersion.Version.Major >= 6)
            {
                // The cast throws if the "aero" or "classic" entry is missing or is not a Style.
                return (Style)_appStyles["aero"];
            }

            return (Style)_appStyles["classic"];
        }
    }
    /// <summary>
    /// Turns a bandwidth flag into display text. BaseFormat is static, so other code can call it
    /// without a converter instance.
    /// </summary>
    public class BandwidthConverter : BaseConverter
    {
        public static string BaseFormat(object value)
        {
            // The value must be a boxed bool, or the cast throws. False gives the
            // throttling-enabled text and true gives the use-all-bandwidth text.
            if (!(bool)value)
                return Messages.Bandwidth_Throttlling_Enabled;
            return Messages.Use_All_Available_Bandwidth;
        }

        protected override object Translate(object value, object parameter)
        {
            return BaseFormat(value);
        }
    }
    public class BooleanToCursorConverter : BaseConverter
    {
        /// <summary>
        /// Shows a wait cursor while a bound flag is true and the normal arrow otherwise. A null
        /// value throws rather than falling back to either cursor.
        /// </summary>
        protected override object Translate(object value, object parameter)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (!(bool)value)
            {
                return System.Windows.Input.Cursors.Arrow;
            }

            return System.Windows.Input.Cursors.Wait;
        }
    }

    /// <summary>
    /// Needs at least two bound values. For example, "alpha" and "beta" give "alpha (beta)".
    /// </summary>
    public class ComputerFormatter : BaseMultiConverter
    {
        private const string COMPUTER_FORMAT = "{0} ({1})";

        protected override object Translate(object[] values, object parameter)
        {
            return String.Format(COMPUTER_FORMAT, values[0], values[1]);
        }
    }

    public class DestinationConverter : BaseMultiConverter
    {
        /// <summary>
        /// values[0] is cast to DestinationDatastoreType and picks the Original or Alternate
        /// message; the datastore name from values[1] fills its placeholder.
        /// </summary>
        public string BaseFormat(object[] values)
        {
            if (values[1] is VsphereDatastore)
            {
                return string.Format(((DestinationDatastoreType)values[0] == DestinationDatastoreType.Original) ?
                    Messages.Original_DataStore : Messages.Alternate_DataStore,
                    (((VsphereDatastore)values[1]).Name));
            }
            else
            {
                // Any values[1] that is not a VsphereDatastore, null included, leaves the label
                // empty.
                return null;
            }


        }

        protected override object Translate(object[] values, object parameter)
        {
            return BaseFormat(values);
        }
    }
    public class FileSizeToLocalizedStringConverter : BaseConverter
    {
        protected override object Translate(object value, object parameter)
        {
            FileSize fileSize = value as FileSize;

            if (value as FileSize == null)
            {
                throw new ArgumentNullException("wrong type");
            }
            return fileSize.ToLocalizedString();
        }
    }

    public class HostConverter : BaseMultiConverter
    {
        public string BaseFormat(object[] values)
        {
            // First two values are used to construct the destination host label
            if (values == null || values.Length < 2 || values[1] == null || !(values[0] is DestinationHostType) ||
                !(values[1] is VsphereHost)) return null;
            // values[0] picks the Original or Alternate host message, and the host's Name fills
            // its placeholder.
            return string.Format(((DestinationHostType)values[0] == DestinationHostType.Original) ?
                    Messages.Original_Host : Messages.Alternate_Host, (((VsphereHost)values[1]).Name));
        }

        protected override object Translate(object[] values, object parameter)
        {
            return BaseFormat(values);
        }
    }

    [ValueConversion(typeof(MarshalByRefObject), typeof(ImageSource))]
    public class ImageConverter : BaseConverter
    {
        /// <summary>
        /// Turns an icon or bitmap resource into a BitmapImage decoded from an in-memory stream.
        /// </summary>
        protected override object Translate(object value, object parameter)
        {
            if (value == null)
            {
                return null;
            }

            BitmapImage image = new BitmapImage();
            image.BeginInit();
            // The stream is cast to MemoryStream and rewound to its start before decoding, so
            // decoding reads the image from its first byte.
            MemoryStream memoryStream = (MemoryStream)BrowseImageSource.ImageResourceToStream((MarshalByRefObject)value);
            memoryStream.Seek(0, SeekOrigin.Begin);
            image.StreamSource = memoryStream;
            // The StreamSource must be set between BeginInit and EndInit; EndInit starts the
            // decode.
            image.EndInit();

            return image;
        }
    }
    /// <summary>
    /// Turns icon names and tree nodes into 16-pixel WPF image sources built from SharedResource
    /// icons and bitmaps.
    /// </summary>
    internal class ImageSourceConverter : BaseConverter
    {
        public enum IconSizeEnum
        {
            size16 = 16,
            size24 = 24,
            size32 = 32,
            size48 = 48,
            size64 = 64,
            size96 = 96,
            size128 = 128,
            size256 = 256
        }

        /// <summary>
        /// The bound value is ignored: the parameter names the icon, and the parameter must be a
        /// string.
        /// </summary>
        protected override object Translate(object value, object parameter)
        {
            Dictionary<String, MarshalByRefObject> mapping = new Dictionary<string, MarshalByRefObject>() 
            {
                {"DATASTORE", SharedResource.datastore},
                {"FOLDER", SharedResource.Folder_closed},
                {"VM", SharedResource.vm},
                {"VMDK", SharedResource.vmdk},
                {"WARNING16X16", SharedResource.Warning16x16},
                {"ERROR16X16", SharedResource.Error16x16}
            };

            // The lookup is case-insensitive because the parameter is upper-cased. Any unknown
            // name falls back to the closed-folder icon.
            value = mapping.ContainsKey(((String)parameter).ToUpper()) ? mapping[((String)parameter).ToUpper()] : SharedResource.Folder_closed;
            return StreamToIconImageSource(ImageResourceToStream((MarshalByRefObject)value), IconSizeEnum.size16);
        }

        /// <summary>
        /// Static, so every instance shares one cache. It is keyed by lower-cased SharedResource
        /// property names.
        /// </summary>
        static Dictionary<string, ImageSource> iconStates = new Dictionary<string, ImageSource>();

        /// <summary>
        /// Builds a key from the node's IconType and, for an expandable node, its open state, then
        /// returns the cached image for that key.
        /// </summary>
        public ImageSource GetImageForNode(INode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException();
            }

            // For example, an expandable node that is closed and whose IconType prints as Folder
            // gets the key "folder_closed", which is the lower-cased name of
            // SharedResource.Folder_closed. A node that is not expandable uses the bare
            // lower-cased type name.
            String type = node.IconType.ToString().ToLower() + "_";
            String expanded = node is IExpandableNode ?
                ((IExpandableNode)node).Opened ? type + "open" :
                type + "closed" : // Opened is false
                node.IconType.ToString().ToLower(); // Not an expandable node

            // The cache is filled once, with lowercased keys, from every icon or bitmap of SharedResource.
            if (iconStates.Count == 0)
            {
                // Reads every public static property of SharedResource and keeps only the icons
                // and bitmaps; strings and other resources are skipped.
                foreach (PropertyInfo property in typeof(SharedResource).GetProperties(BindingFlags.Static | BindingFlags.Public))
                {
                    object resource = property.GetValue(null, null);
                    if (resource is System.Drawing.Icon || resource is System.Drawing.Bitmap)
                    {
                        iconStates[property.Name.ToLower()] = StreamToIconImageSource(ImageResourceToStream((MarshalByRefObject)resource), IconSizeEnum.size16);
                    }
                }
            }

            ImageSource result = null;
            try
            {
                result = iconStates[expanded];
            }
            catch (KeyNotFoundException ex)
            {
                // A missing key is rethrown with the key in the message, so the resource name that
                // needs adding is visible.
                throw new KeyNotFoundException("Missing resource '" + expanded + "'", ex);
            }
            return result;
        }

        /// <summary>
        /// Serializes an icon or bitmap into a new MemoryStream that the caller owns.
        /// </summary>
        public Stream ImageResourceToStream(MarshalByRefObject image)
        {
            Stream stream = new MemoryStream();
            try
            {
                // Anything that is not an Icon is cast to Bitmap and saved in its own RawFormat.
                // Any failure, including a failed cast, comes out as OperationCanceledException
                // with the cause as its inner exception.
                if (image is System.Drawing.Icon)
                {
                    ((System.Drawing.Icon)image).Save(stream);

                }
                else
                {
                    ((System.Drawing.Bitmap)image).Save(stream, ((System.Drawing.Bitmap)image).RawFormat);
                }
            }
            catch (System.Exception ex)
            {
                throw new OperationCanceledException("Could not save Image to stream.", ex);
            }
            // The stream is returned at its start, ready to be decoded.
            stream.Position = 0L;
            return stream;
        }

        public System.Windows.Media.ImageSource StreamToIconImageSource(Stream bitmapStream, IconSizeEnum iconSize)
        {
            // BitmapCacheOption.OnLoad reads the whole stream while the decoder is created, so the
            // decoded image does not depend on the stream afterwards.
            BitmapDecoder bmDecoder = BitmapDecoder.Create(bitmapStream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            System.Windows.Controls.Image bmImage = new System.Windows.Controls.Image();
            bmImage.BeginInit();
            bmImage.Height = (int)iconSize;
            bmImage.Width = (int)iconSize;
            // Only the first frame is used, so for a multi-image icon the result is whichever
            // image the decoder lists first.
            bmImage.Source = bmDecoder.Frames[0];
            bmImage.EndInit();
            return bmImage.Source;
        }
    }
    public class PowerOnVMConverter : BaseConverter
    {
        public string BaseFormat(object value)
        {
            // The value must be a boxed bool. False gives the disabled text and true the enabled
            // text.
            if (!(bool)value)
                return Messages.PowerOnVMsDisabled;
            return Messages.PowerOnVMsEnabled;
        }

        protected override object Translate(object value, object parameter)
        {
            return BaseFormat(value);
        }

    }

    /// <summary>
    /// Shows a safeset either by its ID or as "number (time)". Expected values: [0] the ID, [1] the
    /// uint number, [2] the DateTime, [3] the display TimeZoneInfo.
    /// </summary>
    public class SafesetFormatter : BaseMultiConverter
    {
        private const string SAFESET_FORMAT = "{0} ({1})";

        public string BaseFormat(object[] values, Boolean isSafesetID)
        {
            // If we are searching by ID, just return the ID.
            if (isSafesetID)
            {
                return values[0].ToString();
            }

            // Otherwise format a display from the safeset number and time
            uint safesetNumber = (uint)values[1];
            DateTime safesetDateTime = (DateTime)values[2];

            String safesetNumberString = SafesetNumberFormatter.FormatSafesetNumber(safesetNumber);

            TimeZoneInfo displayTz = (TimeZoneInfo)values[3];

            DateTimeFormatter formatter = new DateTimeFormatter();
            // The time is shown in the bound time zone rather than the machine's own, and the text
            // includes the zone.
            String safesetDateTimeString = formatter.ToSpecificTimeZonePresentationFormatIncludingTimeZone(safesetDateTime, displayTz);

            return string.Format(SAFESET_FORMAT, safesetNumberString, safesetDateTimeString);
        }

        #region IntValueConverter Members

        /// <summary>
        /// Overrides the base rule so a partial set of values still gives text. At least four
        /// values must be bound, or the indexing throws.
        /// </summary>
        public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // All values are marshalled at the same time, you may get only some of the values you asked for...
            if ((values[1] != DependencyProperty.UnsetValue) && (values[2] != DependencyProperty.UnsetValue) && (values[3] != DependencyProperty.UnsetValue))
            {
                return this.BaseFormat(values, false);
            }
            else if (values[0] != DependencyProperty.UnsetValue)
            {
                return this.BaseFormat(values, true);
            }
            else
            {
                return null;
            }
        }
        #endregion
    }

    public class SafesetLocationConverter : BaseMultiConverter
    {
        /// <summary>
        /// Its own UnsetValue check on value[0] stands in for the base check, which Convert
        /// bypasses.
        /// </summary>
        public string BaseFormat(object[] value)
        {
            if (value[0] == DependencyProperty.UnsetValue)
            {
                return null;
            }

            // value[0] must be a boxed SafesetLocationType.
            SafesetLocationType safesetLocation = (SafesetLocationType)value[0];

            String inputValue = null;

            // Vault needs the vault name in the second value. An alternate location ignores it, and every other
            // location type gives null.
            if ((safesetLocation == SafesetLocationType.Vault) && value[1] != DependencyProperty.UnsetValue)
            {
                inputValue = String.Format(SharedResource.SafesetLocation_Vault, value[1]);
            }
            if (safesetLocation == SafesetLocationType.AlternateSafesetLocation)
            {
                inputValue = SharedResource.SafesetLocation_Alternate;
            }

            return inputValue;
        }

        /// <summary>
        /// Calls BaseFormat directly, so an unset value[1] reaches BaseFormat instead of nulling
        /// the whole result; it matters only for Vault.
        /// </summary>
        public override object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            return BaseFormat(value);
        }

    }

    /// <summary>
    /// Joins a string collection into one comma-separated line; any value that is not an
    /// ICollection&lt;string&gt; gives null.
    /// </summary>
    public class StringCollectionToStringConverter : BaseConverter
    {
        protected override object Translate(object value, object parameter)
        {
            ICollection<string> collection = value as ICollection<string>;
            if (value == DependencyProperty.UnsetValue || collection == null)
            {
                return null;
            }

            string items = string.Empty;
            foreach (string item in collection)
            {
                // Every item gets a trailing ", " that TrimEnd removes afterwards. For example,
                // "a" and "b" give "a, b, " and then "a, b"; an empty collection gives "". Any
                // commas or spaces at the end of the last item are trimmed as well.
                items = items + item + ", ";
            }
            return items.TrimEnd(',', ' ');
        }
    }

    public class NotConverter : BaseConverter
    {
        protected override object Translate(object value, object parameter)
        {
            // Inverts a bound bool; the value must be a boxed bool.
            return !((bool)value);
        }
    }
    #endregion Converters

    #region Extensions

    /// <summary>
    /// Helpers that fill ObservableCollections and string-keyed dictionaries by calling
    /// constructors through reflection.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Each string is passed to a constructor of T that takes one string argument, and items
        /// are added in the order the sequence yields them.
        /// </summary>
        public static ObservableCollection<T> AddRange<T>(this ObservableCollection<T> original, IEnumerable<String> items) where T : class, new()
        {
            foreach (String s in items)
            {
                original.Add(Activator.CreateInstance(typeof(T), s) as T);
            }
            return original;
        }
        /// <summary>
        /// args[0].ToString() becomes the key, and all the args, the first included, go to T's
        /// constructor. An existing key is overwritten. Empty args leave the dictionary as it was.
        /// </summary>
        public static Dictionary<String, T> Add<T>(this Dictionary<String, T> original, params Object[] args) where T : class, new()
        {
            if (args.Length != 0)
                original[args[0].ToString()] = Activator.CreateInstance(typeof(T), args) as T;
            return original;
        }

        /// <summary>
        /// Clears a C# Dictionary after the specific "startFromKey"
        /// </summary>
        /// <param name="original">Dictionary</param>
        /// <param name="startFromKey">pass null value to clear the entire list</param>
        public static void Reset<T>(this Dictionary<String, T> original, String startFromKey = null)
        {
            // With no start key, every entry is reset; otherwise resetting begins only after that
            // key is met.
            Boolean start = (startFromKey == null);

            // The keys are copied first because writing through the indexer while enumerating Keys
            // would invalidate the enumerator.
            List<String> keys = new List<string>(original.Keys);

            foreach (String key in keys)
            {
                if (!start)
                {
                    // The start key's own entry is kept, and so are all entries before it. For
                    // example, with keys A, B, C and start key "B", only C is set to default. A
                    // start key that is not present resets nothing.
                    start = (key == startFromKey);
                }
                else
                {
                    // Entries are set to default(T), null for reference types, rather than
                    // removed, so the set of keys stays the same.
                    original[key] = default(T);
                }
            }
        }
    }
    #endregion
}
