/*
 * Wraps a single map name read by GamePack.Load.
 */
namespace Scoreman
{
    public class Map
    {
        public string Name { get; set; }
    }
}
