using System.Linq;

namespace Scoreman
{
    /// <summary>
    /// Picks a map from the game pack's maps.
    /// </summary>
    public class FormEditMap : FormSearchDialog
    {
        private readonly GamePack gamePack;

        public Map SelectedMap { get; set; }

        public FormEditMap(GamePack gamePack) : base("Edit Map", gamePack.Maps.Select(x => x.Name).ToList())
        {
            this.gamePack = gamePack;
        }

        protected override bool Accept()
        {
            SelectedMap = gamePack.Maps.Find(x => x.Name == SelectedItem);
            return SelectedMap != null;
        }
    }
}
