namespace TalviVel.UI.Shared.WizardFramework.ContentConversion
{
    /// <summary>
    /// Lexical token kinds for the HTML help conversion; Atom covers input no other token kind
    /// matches.
    /// </summary>
    internal enum HtmlTokenType
    {
        OpeningTagStart, // <

        ClosingTagStart, // </

        TagEnd, // >

        EmptyTagEnd, // />

        EqualSign, // =

        Name,

        Atom, // Unparsed sequence of characters (when other verification fails)

        Text, // PCData

        Comment, // <!-- -->

        EOF, // End of file
    }
}
