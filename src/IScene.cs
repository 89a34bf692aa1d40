/*
 * Contract for each scene: set up, update and draw every frame, report when finished, and name the
 * scene that runs next. The enum lists every scene.
 */
namespace StarMusic
{
    interface IScene
    {
        void Initialize();
        void Update();
        void Draw(Renderer renderer);
        void Shutdown();

        bool IsEnd();
        Scene GetScene();
        Scene Next();
    }
    public enum Scene
    {
        Title,
        Title2,
        Option,
        Explain,
        MusicSelect,

        GamePlay,
        TellmePlay,
        DetergentPlay,
        YouandIPlay,
        KojosenPlay,
        StrangeChipPlay,
        AkinokuruPlay,
        SamuraiMoonPlay,

        Result
    }
}
