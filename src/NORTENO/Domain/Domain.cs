namespace NORTENO.Domain
{
    using System.ComponentModel;

    /// <summary>
    /// The numbers 0 to 2 and each Description text must stay as they are, because callers may pass
    /// either form onward.
    /// </summary>
    public enum ImportOptions
    {
        [Description("acStructureOnly")]
        acStructureOnly = 0,

        [Description("acStructureAndData")]
        acStructureAndData = 1,

        [Description("acAppendData")]
        acAppendData = 2,
    }

    /// <summary>
    /// Values follow declaration order: DOWN 0, UP 1, LEFT 2, RIGHT 3. An int default of 1 for a
    /// direction therefore means UP.
    /// </summary>
    public enum AnimDirection
    {
        DOWN,
        UP,
        LEFT,
        RIGHT
    }

    /// <summary>
    /// Represents return values of the MsgBox function.
    /// </summary>
    [System.Flags]
    public enum vbMsgBoxResult
    {
        /// <summary>
        /// Abort button was clicked.
        /// </summary>
        vbAbort = 3,

        /// <summary>
        /// Cancel button was clicked.
        /// </summary>
        vbCancel = 2,

        /// <summary>
        /// Ignore button was clicked.
        /// </summary>
        vbIgnore = 5,

        /// <summary>
        /// No button was clicked.
        /// </summary>
        vbNo = 7,

        /// <summary>
        /// OK button was clicked.
        /// </summary>
        vbOK = 1,

        /// <summary>
        /// Retry button was clicked.
        /// </summary>
        vbRetry = 4,

        /// <summary>
        /// Yes button was clicked.
        /// </summary>
        vbYes = 6
    }

    /// <summary>
    /// Represents a set of flags that can be passed to the MsgBox function to configure the
    /// message appearance.
    /// </summary>
    [System.Flags]
    public enum vbMsgboxStyle
    {
        /// <summary>
        /// Displays an Information message.
        /// </summary>
        vbInformation = 64,

        /// <summary>
        /// Displays an Exclamation message.
        /// </summary>
        vbExclamation = 48,

        /// <summary>
        /// Displays a Question message.
        /// </summary>
        vbQuestion = 32,

        /// <summary>
        /// Displays a Critical message.
        /// </summary>
        vbCritical = 16,

        /// <summary>
        /// Displays the buttons Abort, Retry and Ignore on the message.
        /// </summary>
        vbAbortRetryIgnore = 2,

        /// <summary>
        /// Displays the message in application modal mode.
        /// </summary>
        vbApplicationModal = 0,

        /// <summary>
        /// Sets the first button as default.
        /// </summary>
        vbDefaultButton1 = 0,

        /// <summary>
        /// Sets the second button as default.
        /// </summary>
        vbDefaultButton2 = 256,

        /// <summary>
        /// Sets the third button as default.
        /// </summary>
        vbDefaultButton3 = 512,

        /// <summary>
        /// Sets the fourth button as default.
        /// </summary>
        vbDefaultButton4 = 768,

        /// <summary>
        /// Shows the Help button on the message.
        /// </summary>
        vbMsgBoxHelpButton = 16384,

        /// <summary>
        /// Right aligns the message text.
        /// </summary>
        vbMsgBoxRight = 524288,

        /// <summary>
        /// Sets the message to be read from right to left.
        /// </summary>
        vbMsgBoxRtlReading = 1048576,

        /// <summary>
        /// Sets the message to be the foreground message.
        /// </summary>
        vbMsgBoxSetForeground = 65536,

        /// <summary>
        /// Displays the buttons OK and Cancel.
        /// </summary>
        vbOKCancel = 1,

        /// <summary>
        /// Displays only the OK button.
        /// </summary>
        vbOKOnly = 0,

        /// <summary>
        /// Displays the buttons Retry and Cancel.
        /// </summary>
        vbRetryCancel = 5,

        /// <summary>
        /// Displays the message in system modal.
        /// </summary>
        vbSystemModal = 4096,

        /// <summary>
        /// Displays the buttons Yes and No.
        /// </summary>
        vbYesNo = 4,

        /// <summary>
        /// Displays the buttons Yes, No and Cancel.
        /// </summary>
        vbYesNoCancel = 3
    }

    /// <summary>
    /// Represents a set of flags that sets the accepted input types of the
    /// InputBox function.
    /// </summary>
    [System.Flags]
    public enum InputBoxType
    {
        /// <summary>
        /// Allows passwords.
        /// </summary>
        Password = 1,

        /// <summary>
        /// Accepts any input.
        /// </summary>
        Text = 2,

        /// <summary>
        /// Accepts any input in multiple lines of a TextBox.
        /// </summary>
        MultilineText = 32,

        /// <summary>
        /// Accepts any number.
        /// </summary>
        Number = 4,

        /// <summary>
        /// Accepts short date inputs.
        /// </summary>
        ShortDate = 8,

        /// <summary>
        /// Accepts long date inputs.
        /// </summary>
        LongDate = 16,

        /// <summary>
        /// Accepts date and time inputs.
        /// </summary>
        DateTime = 48,

        /// <summary>
        /// Accepts only email addresses.
        /// </summary>
        Email = 96,

        /// <summary>
        /// Creates a drop down of the available options.
        /// </summary>
        DropDown = 64
    }
}
