/*
 * Demonstrates passing data between forms. FirstForm opens SecondForm modally with its current
 * name. SecondForm raises CloseButtonClickHandler with a modified name when its Close button is
 * clicked. FirstForm then stores that name and adds a label showing it.
 */
using System;
using System.Windows.Forms;

namespace SampleProj
{
    public class FirstForm : Form
    {
        private Button showForm = new Button { Text = "SecondForm", Width = 100 };
        private string name = "Some Name";
        public FirstForm()
        {
            var label = new Label { Text = "Data sent to second form is: " + name, AutoSize = true };



            Controls.Add(label);

            showForm.Top = label.Bottom + 10;
            Controls.Add(showForm);
            showForm.Click += new EventHandler(showForm_Click);
        }

        void showForm_Click(object sender, EventArgs e)
        {
            using (var secondForm = new SecondForm(name))
            {
                // The handler runs before ShowDialog returns, so name is already updated when the
                // new label is built below.
                secondForm.CloseButtonClickHandler  += this.secondForm_CloseButtonClickHandler;

                // ShowDialog does not dispose the form when it closes, which is why the using
                // block is needed.
                secondForm.ShowDialog();
            }


            var label = new Label { Text = "Data sent to second form is: " + name, AutoSize = true };
            // Every click adds another label at the same position, and the names accumulate: the
            // second click shows "Some Name was changed was changed".
            label.Top = showForm.Bottom + 10;
            Controls.Add(label);
        }

        void secondForm_CloseButtonClickHandler(object sender, CustomEventArgs e)
        {
            name = e.UpdatedName;
        }
    }

    public class SecondForm : Form
    {
        private string _name;
        private Button _closeForm = new Button { Text = "Close" };
        
        public event EventHandler<CustomEventArgs> CloseButtonClickHandler;

        public SecondForm(string name)
        {
            Controls.Add(_closeForm);
            _name = name + " was changed";
            _closeForm.Click += new EventHandler(_closeForm_Click);
        }

        void _closeForm_Click(object sender, EventArgs e)
        {
            // The event is raised only when there are subscribers, and before Close, so
            // subscribers run while the dialog is still open.
            if (CloseButtonClickHandler != null)
            {
                CustomEventArgs args = new CustomEventArgs();
                args.UpdatedName = _name;
                this.CloseButtonClickHandler(sender, args);
            }
            this.Close();
        }
    }

    public class CustomEventArgs : EventArgs
    {
        private string _updatedName;
        public string UpdatedName
        {
            get { return this._updatedName; }
            set { this._updatedName = value; }
        }
    }
}
