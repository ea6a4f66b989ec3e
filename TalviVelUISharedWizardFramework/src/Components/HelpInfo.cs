/*
 * Holds help to display as either an in-memory content object or a source Uri, optionally with
 * extra data. Each constructor sets only one of content or source and leaves the other null.
 * Nothing can change the fields after construction, because the class has no setters.
 */
using System;

namespace TalviVel.UI.Shared.WizardFramework.Components
{
    public class HelpInfo
    {
        private object content;
        private Uri source;
        private object extraData;

        public HelpInfo(object content)
        {
            this.content = content;
        }

        public HelpInfo(Uri source)
        {
            this.source = source;
        }

        /// <summary>
        /// The Uri constructors below mirror these two, so callers can tell which kind of help they
        /// hold by checking which of Content or Source is non-null.
        /// </summary>
        public HelpInfo(object content, object extraData)
        {
            this.content = content;
            this.extraData = extraData;
        }

        public HelpInfo(Uri source, object extraData)
        {
            this.source = source;
            this.extraData = extraData;
        }

        public object Content
        {
            get
            {
                return content;
            }
        }

        public Uri Source
        {
            get
            {
                return source;
            }
        }

        public object ExtraData
        {
            get
            {
                return extraData;
            }
        }
    }
}
