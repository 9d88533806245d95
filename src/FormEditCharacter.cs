using System.Windows.Forms;

namespace Scoreman
{
    /// <summary>
    /// Picks a character from the game pack's characters. It opens where its caller places it.
    /// </summary>
    public class FormEditCharacter : FormSearchDialog
    {
        public string SelectedCharacter { get; set; }

        public FormEditCharacter(Settings settings) : base("Edit Character", settings.GamePack.Characters)
        {
            StartPosition = FormStartPosition.Manual;
        }

        protected override bool Accept()
        {
            SelectedCharacter = SelectedItem;
            return SelectedCharacter != null;
        }
    }
}
