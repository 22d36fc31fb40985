/*
 * Builds command-line arguments from XAML controls. A Parameter renders as "-" plus its Tag, and a
 * ValueParameter adds "=" and a value, optionally URL-encoded and quoted. Subclasses hook in by
 * overriding GetParameterBase for the name, GetCoerceValue for the value, and CustomQuotes to turn
 * quoting off. Title and IsUsed are only stored here; ToString never reads them.
 */
namespace CustomControls
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    public class Parameter : UserControl 
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(Parameter), new UIPropertyMetadata(null));

        public static readonly DependencyProperty IsUsedProperty =
            DependencyProperty.Register("IsUsed", typeof(bool), typeof(Parameter), new UIPropertyMetadata(false));

        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        public bool IsUsed
        {
            get
            {
                return (bool)GetValue(IsUsedProperty);
            }
            set
            {
                SetValue(IsUsedProperty, value);
            }
        }


        public override string ToString()
        {
            return GetParameterBase();
        }

        /// <summary>
        /// Tag is the argument name: a Tag of "window" gives "-window", a null Tag gives just "-",
        /// and a non-string Tag throws InvalidCastException.
        /// </summary>
        protected virtual string GetParameterBase()
        {
            return "-" + (string)Tag;
        }
    }

    public class ValueParameter: Parameter 
    {
        public static readonly DependencyProperty ValueExampleProperty =
            DependencyProperty.Register("ValueExample", typeof(string), typeof(ValueParameter), new PropertyMetadata(null));

        public static readonly DependencyProperty ParamValueProperty =
            DependencyProperty.Register("ParamValue", typeof(string), typeof(ValueParameter), new UIPropertyMetadata(null));

        public static readonly DependencyProperty SubNoteProperty =
            DependencyProperty.Register("SubNote", typeof(string), typeof(ValueParameter), new PropertyMetadata(null));

        public static readonly DependencyProperty IsAlwaysPresentProperty =
            DependencyProperty.Register("IsAlwaysPresent", typeof(bool), typeof(ValueParameter), new PropertyMetadata(false));

        public bool IsAlwaysPresent
        {
            get
            {
                return (bool) GetValue(IsAlwaysPresentProperty);
            }
            set
            {
                SetValue(IsAlwaysPresentProperty, value);
            }
        }

        public string SubNote
        {
            get { return (string) GetValue(SubNoteProperty); }
            set { SetValue(SubNoteProperty, value); }
        }

        public string ParamValue
        {
            get { return (string) GetValue(ParamValueProperty); }
            set { SetValue(ParamValueProperty, value); }
        }

        public string ValueExample
        {
            get { return (string) GetValue(ValueExampleProperty); }
            set { SetValue(ValueExampleProperty, value); }
        }

        /// <summary>
        /// When set, the value is URL-path-encoded before any other step.
        /// </summary>
        public bool EncodeValue { get; set; }

        /// <summary>
        /// When set, ToString returns only the value, with no name, "=" or quotes.
        /// </summary>
        public bool PassThrough { get; set; }

        [System.ComponentModel.DefaultValue(ForceParameterQuotes.Auto)]
        public ForceParameterQuotes ParameterQuotes { get; set; }

        [System.ComponentModel.DefaultValue(QuotingStyle.Outer)]
        public QuotingStyle QuotingStyle { get; set; }
        
        /// <summary>
        /// Overriding this to true makes ToString skip quoting entirely, whatever ParameterQuotes
        /// says.
        /// </summary>
        protected virtual bool CustomQuotes
        {
            get { return false; }
        }

        /// <summary>
        /// The DefaultValue attributes on ParameterQuotes and QuotingStyle don't assign anything,
        /// so the constructor sets Auto and Outer itself.
        /// </summary>
        public ValueParameter()
            : base()
        {
            ParameterQuotes = ForceParameterQuotes.Auto;
            QuotingStyle = QuotingStyle.Outer;
        }

        /// <summary>
        /// Hook for subclasses to supply the value text; by default it is the raw ParamValue.
        /// </summary>
        protected virtual string GetCoerceValue()
        {
            return ParamValue;
        }

        /// <summary>
        /// Example with Tag "profile" and ParamValue "My Name" under Auto: the space turns quoting
        /// on, so Outer wraps the whole -profile=My Name in double quotes, and Inner gives
        /// -profile="My Name".
        /// </summary>
        public override string ToString()
        {
            var finalParam = GetCoerceValue();
            if (EncodeValue)
            {
                // Encoding runs first, so the Auto space test below sees the encoded text, and
                // PassThrough also returns it encoded.
                finalParam = Utils.Web.WebUtility.UrlPathEncode(finalParam);
            }
            if (PassThrough)
            {
                return finalParam;
            }

            var forceParameterQuotes = ParameterQuotes;
            if (CustomQuotes)
            {
                forceParameterQuotes = ForceParameterQuotes.None;
            }
            else if (forceParameterQuotes == ForceParameterQuotes.Auto)
            {
                // Auto quotes only when the value contains a space; any setting other than None,
                // OnLeft included, then follows QuotingStyle.
                forceParameterQuotes = finalParam != null && finalParam.Contains(' ') ? ForceParameterQuotes.OnLeft : ForceParameterQuotes.None;
            }

            if (forceParameterQuotes == ForceParameterQuotes.None)
            {
                // A null value adds nothing after "=", giving for example "-profile=".
                return GetParameterBase() + "=" + finalParam;
            } 
            switch (QuotingStyle)
            {
                case QuotingStyle.Inner:
                    return GetParameterBase() + "=" + Quote(finalParam);
                case QuotingStyle.Outer:
                    return Quote(GetParameterBase() + "=" + finalParam);
                default:
                    // Only an undefined QuotingStyle value reaches here.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static string Quote(string stringToBeQuoted)
        {
            // Embedded double quotes are removed, not escaped, so a"b becomes "ab" and can't end
            // the quoted argument early; null becomes "".
            var postProcessValue = (stringToBeQuoted ?? "").Replace("\"", "");
            return string.Format("\"{0}\"", postProcessValue);
        }
    }
}
