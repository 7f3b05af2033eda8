/*
 * Byte-backed list of character vocations, with zero reserved as Invalid.
 */
namespace Mango.GameData
{
    public enum Vocation : byte
    {
        Invalid = 0,
        Warrior = 1,
        Mage = 2,
        Archer = 3,
        Assassin = 4,
        Others = 5
    }
}
