/*
 * Lets a character hand new characters to the object that holds the character list.
 */
namespace StarMusic
{
    interface ICharacterMediator
    {
        void AddCharacter(Character character);
    }
}
