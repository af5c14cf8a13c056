// Stand-in for MSDNTextboxValidator (a text-box validation component from an MSDN sample, not served by any
// registry), used by ExternalHyperLinkDialog and RegistrationForm: each registered box has a rule (required,
// regular expression); InvalidCount and ValidationSummary report the boxes that fail it now. The display
// extras (DisplayControl, ErrorProvider, InvalidBackColor, tool tips) and min/max/data type are kept only.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MSDNTextboxValidator
{
    public enum DataTypeConstants
    {
        String
    }

    public class MSDNTextboxValidator : Component
    {
        private class Rule
        {
            public bool Enabled;
            public bool Required;
            public string DisplayName;
            public string Expression;
        }

        private readonly Dictionary<Control, Rule> rules = new Dictionary<Control, Rule>();
        private readonly List<Control> order = new List<Control>();

        public MSDNTextboxValidator(IContainer container)
        {
            container.Add(this);
        }

        public Control DisplayControl { get; set; }
        public ErrorProvider ErrorProvider { get; set; }
        public Color InvalidBackColor { get; set; }
        public ToolTip TooltipProvider { get; set; }

        public int InvalidCount
        {
            get { return Invalid().Count(); }
        }

        public string ValidationSummary
        {
            get { return String.Join(Environment.NewLine, Invalid().Select(c => rules[c].DisplayName + (c.Text.Length == 0 ? " is required." : " is not valid.")).ToArray()); }
        }

        /// <summary>Boxes with validation enabled whose text is empty but required, or does not match the expression.</summary>
        private IEnumerable<Control> Invalid()
        {
            return order.Where(c =>
            {
                Rule r = rules[c];
                if (!r.Enabled)
                    return false;
                if (c.Text.Length == 0)
                    return r.Required;
                return !String.IsNullOrEmpty(r.Expression) && !Regex.IsMatch(c.Text, r.Expression);
            });
        }

        private Rule RuleOf(Control control)
        {
            Rule rule;
            if (!rules.TryGetValue(control, out rule))
            {
                rule = new Rule { DisplayName = control.Name };
                rules[control] = rule;
                order.Add(control);
            }
            return rule;
        }

        public void SetCustomValidationEnabled(Control control, bool value)
        {
            RuleOf(control).Enabled = value;
        }

        public void SetDataType(Control control, DataTypeConstants value)
        {
            RuleOf(control);
        }

        public void SetDisplayName(Control control, string value)
        {
            RuleOf(control).DisplayName = value;
        }

        public void SetMaxValue(Control control, string value)
        {
            RuleOf(control);
        }

        public void SetMinValue(Control control, string value)
        {
            RuleOf(control);
        }

        public void SetRegularExpression(Control control, string value)
        {
            RuleOf(control).Expression = value;
        }

        public void SetRequired(Control control, bool value)
        {
            RuleOf(control).Required = value;
        }
    }
}
