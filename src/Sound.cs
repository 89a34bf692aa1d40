/*
 * Loads WAV files from the content root into two tables, music and effects, and plays them through
 * SoundEffectInstances. Only one music instance exists at a time, and a new one is built only when
 * a different name is asked for; its volume is the base volume times the level, and the loop flag
 * is read when the instance is made. Effects play through instances made once by CreateInstance. A
 * request to wait on a playing effect is queued, and SEWaiter, which has to be called repeatedly,
 * starts it once that instance stops.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace StarMusic
{
    class Sound
    {
        private ContentManager content;
        private Dictionary<string, SoundEffect> bgms;
        private Dictionary<string, SoundEffect> ses;
        private Dictionary<string, SoundEffectInstance> seinstances;
        private List<string> sewaits;

        /// <summary>
        /// The music instance now in use, or null; bgmname is null whenever no music has been
        /// started since the last stop.
        /// </summary>
        private SoundEffectInstance bgm;
        private string bgmname;
        private bool bgmloop;
        private float bgmvolume;
        private int bgmvolumenum, sevolumenum;

        public Sound(ContentManager content)
        {
            this.content = content;
            bgms = new Dictionary<string, SoundEffect>();
            ses = new Dictionary<string, SoundEffect>();
            seinstances = new Dictionary<string, SoundEffectInstance>();
            sewaits = new List<string>();
            // Level and base volume both start at zero, so music stays silent until SoundVolumeNum
            // and SoundVolume have both set them.
            bgmloop = true;
        }

        private SoundEffect Load(string name)
        {
            return SoundEffect.FromFile(Path.Combine(content.RootDirectory, name + ".wav"));
        }

        public void LoadBGM(string name)
        {
            bgms[name] = Load(name);
        }

        public void LoadSE(string name)
        {
            ses[name] = Load(name);
        }

        public void CreateInstance(string name, bool isLooped)
        {
            // The effect must already be loaded with LoadSE; calling again for a name replaces its
            // instance.
            seinstances[name] = ses[name].CreateInstance();
            seinstances[name].IsLooped = isLooped;
        }

        /// <summary>
        /// BGMの音量段階(0～5)
        /// </summary>
        public void SoundVolumeNum(int level)
        {
            bgmvolumenum = level;
        }

        /// <summary>
        /// SEの音量段階(0～5)
        /// </summary>
        public void SEVolumeNum(int level)
        {
            sevolumenum = level;
        }

        /// <summary>
        /// BGMの基本音量、再生中のBGMにもすぐ反映する
        /// </summary>
        public void SoundVolume(float volume)
        {
            bgmvolume = volume;
            if (bgm != null)
            {
                // With level 4 and base 0.05 the instance plays at 0.2. A level change alone
                // reaches playing music only through this call or the next PlayBGM.
                bgm.Volume = bgmvolume * bgmvolumenum;
            }
        }

        public void VolumeSE(string name, float volume)
        {
            seinstances[name].Volume = volume * sevolumenum;
        }

        /// <summary>
        /// 前回と違う曲の時だけ再生し直す
        /// </summary>
        public void PlayBGM(string name)
        {
            // The same name returns here even if that music has ended, since only StopBGM clears
            // bgmname.
            if (name == bgmname)
            {
                return;
            }
            StopBGM();
            bgm = bgms[name].CreateInstance();
            bgm.IsLooped = bgmloop;
            bgm.Volume = bgmvolume * bgmvolumenum;
            bgm.Play();
            bgmname = name;
        }

        public void StopBGM()
        {
            if (bgm != null)
            {
                bgm.Stop();
                bgm.Dispose();
                bgm = null;
            }
            // Clearing the name lets PlayBGM start the same music again after a stop.
            bgmname = null;
        }

        public void SetBGMLoopPlay(bool loop)
        {
            bgmloop = loop;
        }

        /// <summary>
        /// waitがtrueで再生中なら、止まるまでSEWaiterに任せる
        /// </summary>
        public void PlayInstanceSE(string name, bool wait)
        {
            SoundEffectInstance instance = seinstances[name];
            if (wait && instance.State == SoundState.Playing)
            {
                sewaits.Add(name);
                return;
            }
            // Stopping first makes a repeated request restart the effect from its beginning.
            instance.Stop();
            instance.Play();
        }

        public void SEWaiter()
        {
            // Iterating a copy lets started names be removed from the queue inside the loop.
            foreach (string name in sewaits.ToArray())
            {
                if (seinstances[name].State != SoundState.Playing)
                {
                    seinstances[name].Play();
                    sewaits.Remove(name);
                }
            }
        }

        public void Unload()
        {
            // Music is stopped and disposed before the effects it was made from are disposed.
            StopBGM();
            foreach (SoundEffectInstance instance in seinstances.Values)
            {
                instance.Stop();
                instance.Dispose();
            }
            foreach (SoundEffect effect in bgms.Values)
            {
                effect.Dispose();
            }
            foreach (SoundEffect effect in ses.Values)
            {
                effect.Dispose();
            }
        }
    }
}
