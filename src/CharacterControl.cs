/*
 * Owns every Character of a scene and acts as their mediator. Initialize must run before Add,
 * because it creates both lists. Update first updates each character, then merges characters
 * queued through AddCharacter, then tests every ordered pair for collision, and finally drops
 * vanished ones. New characters therefore collide in the frame they join, and vanished ones
 * collide once more before removal.
 */
using System.Collections.Generic;

namespace StarMusic
{
    class CharacterControl : ICharacterMediator  
    {
        private LinkedList<Character> characters;
        private List<Character> newCharacters;

        public CharacterControl()
        {
        }

        public void Initialize()
        {
            if (characters != null)
            {
                characters.Clear();
            }
            characters = new LinkedList<Character>();
            newCharacters = new List<Character>();
        }
        
        public bool Add(Character character)
        {
            characters.AddLast(character);
            return true;
        }

        public void Update()
        {
            foreach (Character character in characters)
            {
                character.Update();
            }
            New();
            Hit();
            Remove();
        }

        private void New()
        {
            foreach (Character character in newCharacters)
            {
                Add(character);
            }
            newCharacters.Clear();
        }

        private void Hit()
        {
            foreach (Character check in characters)
            {
                // Every ordered pair is tested, including a character against itself, so each side
                // of a collision gets its own Hit call. The cost grows with the square of the
                // count.
                foreach (Character character in characters)
                {
                    if (check.Collision(character))
                    {
                        check.Hit(character);
                    }
                }
            }
        }

        private void Remove()
        {
            LinkedListNode<Character> next;
            for (var cur = characters.First; cur != null; cur = next)
            {
                // Next is saved before removal, because Remove detaches cur from the list.
                next = cur.Next;
                if (cur.Value.IsVanish())
                {
                    characters.Remove(cur);
                }
            }
        }

        public void Draw(Renderer renderer)
        {
            foreach (Character character in characters)
            {
                character.Draw(renderer);
            }
        }
        public void ActionDraw(Renderer renderer)
        {
            foreach (Character character in characters)
            {
                character.ActionDraw(renderer);
            }
        }

        public void AddCharacter(Character character)
        {
            // Characters are queued rather than added, because characters call this from Update
            // and Hit while the linked list is being enumerated. Changing the list then would make
            // foreach throw InvalidOperationException.
            newCharacters.Add(character);
        }
    }
}
