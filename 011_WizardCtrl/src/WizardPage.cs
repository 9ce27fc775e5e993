/*
 * A wizard step: the controller behind one page view. Wizard builds one per step, shows Page in
 * its ViewContainer, calls Init when the step is entered, routes Btn1..Btn4 to BtnCommand1..4
 * and hands host replies to NewIncomingMessage. The buttons are laid out the same on every page:
 * Btn1 Back, Btn2 Skip, Btn3 Next (Start, Go, Finish), Btn4 Cancel.
 */
using System.Windows.Controls;
using Language;

namespace WizardCtrl
{
    public abstract class WizardPage
    {
        protected Wizard wizard;
        protected int index;
        protected LanguagePack langpack;
        public UserControl Page;

        protected WizardPage(Wizard wizard, int index, UserControl page, LanguagePack langpack)
        {
            this.wizard = wizard;
            this.index = index;
            this.Page = page;
            this.langpack = langpack;
        }

        public abstract void Init();

        /// <summary>
        /// Shows the four buttons: each key is a 06/01xx caption (0104 Back, 0105 Skip, 0103 Next,
        /// 0102 Cancel ...) and a null key hides that button.
        /// </summary>
        protected void SetButtons(string back, string skip, string next, string cancel)
        {
            string[] keys = { back, skip, next, cancel };
            for (int i = 0; i < Wizard.NUM_BUTTONS; i++)
            {
                wizard.SetButtonContent(i, keys[i] == null ? null : langpack.GetItem("06", keys[i]));
                wizard.SetButtonEnable(i, keys[i] != null);
            }
        }

        protected void SetText(TextBlock block, string key)
        {
            LanguageManager.SetElementStyle(block, langpack.GetItem("06", key));
        }

        public virtual void BtnCommand1() { wizard.GoToPrevPage(); }
        public virtual void BtnCommand2() { wizard.GoToNextPage(); }
        public virtual void BtnCommand3() { wizard.GoToNextPage(); }
        public virtual void BtnCommand4()
        {
            wizard.StopTimer();
            wizard.Cancel();
        }

        /// <summary>
        /// A host reply sent with Wizard.SendMessageToWizard; pages that ask the host override it.
        /// </summary>
        public virtual void NewIncomingMessage(IncomingMessage msg) { }
    }

    /// <summary>
    /// A host reply to one page: the page index, the message id the page sent and the answer.
    /// </summary>
    public class IncomingMessage
    {
        public int Index;
        public int MsgId;
        public object Data;

        public IncomingMessage(int index, int msgid, object data)
        {
            Index = index;
            MsgId = msgid;
            Data = data;
        }
    }
}
