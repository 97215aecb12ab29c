/*
 * Presents one sampleTypeColorConfig as a sample type key and a Color, converting the stored color
 * string with ColorToStringConverter on every read and write, so the wrapped object always holds
 * the text form.
 */
using System;
using System.Drawing;
using System.Globalization;
using Telvimex.LC120.Core;
using Telvimex.LC120.ControlKit;

namespace Telvimex.LC120.SampleEditor.Configuration
{
    public class SampleTypeConfigAdapter : ISampleTypeInPlateConfiguration
    {
        public SampleTypeConfigAdapter(sampleTypeColorConfig config)
        {
            if(config == null)
            {
                throw new ArgumentNullException("config", "Argument can not be null");
            }
            sampleTypeConfig = config;
        }

        #region Implementation of ISampleTypeInPlateConfiguration

        public Color ColorCode
        {
            get { return ColorToStringConverter.ConvertBack(sampleTypeConfig.color); }
            set { sampleTypeConfig.color = ColorToStringConverter.Convert(value); }
        }

        public int TypeKey
        {
            // Parsed with the current culture on every read; a sampleType string that is not
            // numeric throws.
            get { return int.Parse(sampleTypeConfig.sampleType, CultureInfo.CurrentCulture); }
        }

        #endregion
        #region Class members
        private sampleTypeColorConfig sampleTypeConfig;
        #endregion
    }
}
