// Stand-in for Krypton.Toolkit (not served here): written from the calls in src/ (Form_Config.cs), built on
// WinForms. KryptonForm, KryptonLabel, KryptonTextBox and KryptonButton are the matching WinForms controls;
// Values.Text is the control's Text, and the StateCommon colours and font set the control's own BackColor,
// ForeColor and Font. Border rounding and the second gradient colour are kept and drawn flat.
using System.Drawing;
using System.Windows.Forms;

namespace Krypton.Toolkit
{
    public class KryptonForm : Form
    {
    }

    public class KryptonLabel : Label
    {
        public KryptonLabel()
        {
            Values = new KryptonValues(this);
        }

        public KryptonValues Values { get; }
    }

    public class KryptonTextBox : TextBox
    {
        public KryptonTextBox()
        {
            StateCommon = new KryptonState(this);
        }

        public KryptonState StateCommon { get; }
    }

    public class KryptonButton : Button
    {
        public KryptonButton()
        {
            Values = new KryptonValues(this);
            StateCommon = new KryptonState(this);
        }

        public KryptonValues Values { get; }

        public KryptonState StateCommon { get; }
    }

    /// <summary>The texts and colours a control shows; Text is the control's own Text.</summary>
    public class KryptonValues
    {
        private readonly Control owner;

        internal KryptonValues(Control owner)
        {
            this.owner = owner;
        }

        public string Text
        {
            get => owner.Text;
            set => owner.Text = value;
        }

        /// <summary>Kept; a plain WinForms button has no drop-down arrow to colour.</summary>
        public Color DropDownArrowColor { get; set; }
    }

    /// <summary>The look shared by every state of a control.</summary>
    public class KryptonState
    {
        internal KryptonState(Control owner)
        {
            Back = new KryptonBack(owner);
            Border = new KryptonBorder();
            Content = new KryptonContent(owner);
        }

        public KryptonBack Back { get; }

        public KryptonBorder Border { get; }

        public KryptonContent Content { get; }
    }

    public class KryptonBack
    {
        private readonly Control owner;
        private Color color1;

        internal KryptonBack(Control owner)
        {
            this.owner = owner;
        }

        /// <summary>The background colour (Color.Empty gives back the default).</summary>
        public Color Color1
        {
            get => color1;
            set
            {
                color1 = value;
                owner.BackColor = value;
                if (owner is ButtonBase button) button.UseVisualStyleBackColor = value.IsEmpty;
            }
        }

        /// <summary>The gradient's end colour: kept, the background is drawn in Color1 only.</summary>
        public Color Color2 { get; set; }
    }

    public class KryptonBorder
    {
        /// <summary>Kept; WinForms draws square corners.</summary>
        public float Rounding { get; set; }
    }

    public class KryptonContent
    {
        internal KryptonContent(Control owner)
        {
            ShortText = new KryptonContentText(owner);
        }

        public KryptonContentText ShortText { get; }
    }

    public class KryptonContentText
    {
        private readonly Control owner;
        private Color color1;

        internal KryptonContentText(Control owner)
        {
            this.owner = owner;
        }

        /// <summary>The text colour.</summary>
        public Color Color1
        {
            get => color1;
            set
            {
                color1 = value;
                owner.ForeColor = value;
            }
        }

        public Font Font
        {
            get => owner.Font;
            set => owner.Font = value;
        }
    }
}
