/*
 * Builds HTML for a WebView2 control by reading a template from application resources and
 * replacing bracketed keys with registered values. Callers register values with AddReplacement and
 * then call BuildHtml, which reads the template again on each call and substitutes every pair.
 * Every template gets the bundled jQuery under the JQUERY key.
 */
using System;
using System.Collections.Generic;
using JalsaLix.Models.Utilities;

namespace JalsaLix.Models.View
{
    /// <summary>
    /// Before actually any HTML content is being loaded inside a WebView2 instance, the content is being generated dynamically.
    /// To do so, this WebView2Template is being used that can contain multiple things to be replaced.
    /// This instance here is just an HTML interface and you have to use a specific instance for a specific HTML file.
    /// 
    /// All the HTML content is loaded once in one go and does not require any further dynamic loading.
    /// </summary>
    public class WebView2Template
    {
        /// <summary>
        /// An URI (&quot;Uniform Resource Identifier&quot;) of the HTML template as a Pack URI, read with PackUri.cs.
        /// </summary>
        private Uri uri;

        /// <summary>
        /// A dictionary with the template HTML contents as key and the value as the thing that it is supposed to be replaced with.
        /// </summary>
        private Dictionary<string, string> replacements = new Dictionary<string, string>();

        public WebView2Template(Uri uri)
        {
            this.uri = uri;
            // Dictionary.Add throws ArgumentException on a duplicate key, so registering JQUERY
            // again, or any key twice, throws.
            replacements.Add("JQUERY", PackUri.ReadUnicodeFrom(new Uri("pack://application:,,,/Assets/WebViews/jQuery.js")));
        }
        
        /// <summary>
        /// Add another string to a template by a given key (replaced where it appears in square brackets). 
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void AddReplacement(string key, string value)
        {
            this.replacements.Add(key, value);
        }

        /// <summary>
        /// Replace gotten template with replacements mapped. If all keys have been set correctly, the result
        /// is a functional (but not single-file (options to do so are given by the Base64 method.)
        /// </summary>
        /// <returns></returns>
        public string BuildHtml()
        {
            string rawData = PackUri.ReadUnicodeFrom(uri);
            foreach (var pair in this.replacements)
            {
                // Keys match only with their brackets: "[JQUERY]" is replaced, a bare JQUERY is
                // not. A key with no match changes nothing, and a placeholder with no registered
                // key stays in the output.
                rawData = rawData.Replace("[" + pair.Key + "]", pair.Value);
            }

            return rawData;
        }
    }
}
