// Stand-in for DevExpress XtraSpellChecker (and its ErrorDialogs namespace): own code; the screens import these namespaces and use nothing from them.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraSpellChecker
{
    // Exists so the namespace resolves for the screens that import it; no screen uses a member of it.
    public class SpellChecker : Component
    {
    }
}

namespace DevExpress.XtraSpellChecker.ErrorDialogs
{
    // Exists so the namespace resolves for the screens that import it; no screen uses a member of it.
    public class SpellingErrorsForm : Form
    {
    }
}
