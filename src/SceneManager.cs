/*
 * Holds one instance per Scene value and runs whichever one is current. Change shuts the old scene
 * down and then initializes the new one, so scenes are reused rather than recreated. Update and
 * Draw do nothing until the first Change. After each Update, a scene whose IsEnd is true is
 * replaced by the scene its Next returns.
 */
using System.Collections.Generic;

namespace StarMusic
{
    class SceneManager
    {
        private IScene currentScene;

        Dictionary<Scene , IScene> scenes = new Dictionary<Scene, IScene>();

        public SceneManager()
        {
        
        }

        public void Add(Scene name , IScene scene)
        {
            scenes[name] = scene;
        }

        public void Change(Scene name)
        {
            if (currentScene != null)
            {
                currentScene.Shutdown();
            }
            // Looking up a Scene that was never added throws KeyNotFoundException.
            currentScene = scenes[name];
            currentScene.Initialize();
        }

        public Scene GetScene()
        {
            return currentScene.GetScene();
        }

        public void Update()
        {
            if (currentScene == null)
            {
                return;
            }
            currentScene.Update();

            if (currentScene.IsEnd())
            {
                Change(currentScene.Next());
            }
        }

        public void Draw(Renderer renderer)
        {
            if (currentScene == null)
            {
                return;
            }

            currentScene.Draw(renderer);
        }
    }
}
