/*
 * Holds one row of the language editor, pairing a text key with its current and new translations
 * for binding. The constructor writes the backing fields directly, so no change notification fires
 * when a row is built. Later edits through the properties do notify.
 */
namespace VRFSelector.ViewModel.Model.LanguageModel
{
    /// <summary>
    /// 语言设置的一行：键、当前语言内容、新语言内容
    /// </summary>
    public class LanguageSetting : BaseViewModel
    {
        public LanguageSetting(string key, string currentLanguageContent, string newLanguageContent)
        {
            this.key = key;
            this.currentLanguageContent = currentLanguageContent;
            this.newLanguageContent = newLanguageContent;
        }

        private string key;
        public string m_Key
        {
            get { return key; }
            set { UpdateProperty(ref key, value, "m_Key"); }
        }

        private string currentLanguageContent;
        public string m_CurrentLanguageContent
        {
            get { return currentLanguageContent; }
            set { UpdateProperty(ref currentLanguageContent, value, "m_CurrentLanguageContent"); }
        }

        private string newLanguageContent;
        public string m_NewLanguageContent
        {
            get { return newLanguageContent; }
            set { UpdateProperty(ref newLanguageContent, value, "m_NewLanguageContent"); }
        }
    }
}
