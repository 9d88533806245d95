using System.Linq;

namespace Scoreman
{
    /// <summary>
    /// Picks a player, for a side or a commentator, from the player list.
    /// </summary>
    public class FormEditPlayer : FormSearchDialog
    {
        private readonly PlayerList players;

        /// <summary>
        /// The chosen Player object itself from the list, so changes to it are saved with the list.
        /// </summary>
        public Player SelectedPlayer { get; set; }

        public FormEditPlayer(PlayerList players) : base("Edit Player", players.Select(x => x.Name).ToList())
        {
            this.players = players;
        }

        protected override bool Accept()
        {
            SelectedPlayer = players.Find(x => x.Name == SelectedItem);
            return SelectedPlayer != null;
        }
    }
}
