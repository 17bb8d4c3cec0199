// Stands in for the Unity engine: UnityEngine.AudioSource; Play logs "Sound: " and the object's name.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Engine.Write("Sound: " + gameObject.name);
        }
    }
}
