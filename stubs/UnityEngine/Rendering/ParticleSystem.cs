// Stand-in for UnityEngine.ParticleSystem: it emits nothing and keeps whether it plays.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { Play(true); }

        public void Play(bool withChildren) { Set(withChildren, true); }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren) { Set(withChildren, false); }

        void Set(bool withChildren, bool play)
        {
            if (!withChildren) isPlaying = play;
            else foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.isPlaying = play;
        }
    }
}
