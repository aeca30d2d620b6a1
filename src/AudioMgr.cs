/*
 * Plays music and sound effects as child objects of one persistent manager, and keeps music, sound
 * and shock toggles that persist through DataMgr, where a stored 0 means on. PlayAudio creates a
 * child named after the clip and loads the clip from Resources under Audio/. A type 0 clip loops
 * and is recorded in audioSourceList; any other type plays once and is destroyed after its length.
 * The list-based methods (volume, pause/resume, delete, lookup) reach only sources in that list,
 * while PlayAudioActive finds any child by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AudioMgr : MonoSingleton<AudioMgr>
{
    AudioSource audioSource;

    void Test()
    {
        PlayAudio("BGM");
    }


    public void Init()
    {
    }

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    public bool _music = true;
    public bool _audio = true;
    public bool _shock = true;
    void Start()
    {
        // A stored 0 means enabled, matching the values the toggle handlers write.
        _music = NormalSingleton<DataMgr>.Instance.Get<int>("music") == 0;
        _audio = NormalSingleton<DataMgr>.Instance.Get<int>("audio") == 0;
        _shock = NormalSingleton<DataMgr>.Instance.Get<int>("shock") == 0;
    }

    public void onMusicStateChange()
    {
        _music = !_music;
        NormalSingleton<DataMgr>.Instance.Set<int>("music", _music ? 0 : 1);
        // Turning music on calls Play on the listed sources and turning it off pauses them; the
        // sound and shock handlers only flip and save their flag.
        if (_music)
            StopAudio(false);
        else
            StopAudio(true);
    }
    public void onAudioStateChange()
    {
        _audio = !_audio;
        NormalSingleton<DataMgr>.Instance.Set<int>("audio", _audio ? 0 : 1);
    }

    public void onShockStateChange()
    {
        _shock = !_shock;
        NormalSingleton<DataMgr>.Instance.Set<int>("shock", _shock ? 0 : 1);
    }
    
    /// <summary>
    /// 更新音量
    /// </summary>
    public void UpdateAudioVal()
    {
        foreach (var audioSource in audioSourceList)
        {
            // Unity's bool check skips sources whose objects were destroyed, for example by
            // DeleteAudio, which leaves their entries in the list.
            if (audioSource)
            {
                audioSource.volume = PlayerPrefs.GetFloat("BgmVal");
            }
        }

    }
    /// <summary>
    /// 销毁音频组件
    /// </summary>
    /// <param name="audioName"></param>
    public void DeleteAudio(string audioName)
    {
        foreach (var audioSource in audioSourceList)
        {
            if (audioSource)
            {
                if (audioSource.clip.name == audioName)
                {
                    Destroy(audioSource.gameObject);
                }
            }

        }
    }

    /// <summary>
    /// 暂停所有音效
    /// </summary>
    public void StopAudio(bool isStop)
    {
        foreach (var audioSource in audioSourceList)
        {
            // With isStop false, every live source in the list gets Play, not only the ones paused
            // earlier.
            if (isStop && audioSource) audioSource.Pause();
            else if (audioSource)
                audioSource.Play();
        }
    }


    /// <summary>
    /// 判断当前播放音效是否存在
    /// </summary>
    /// <param name="audioName"></param>
    /// <returns></returns>
    public bool AudioIsTrue(string audioName)
    {
        foreach (var audioSource in audioSourceList)
        {
            if (audioSource)
            {
                if (audioSource.clip.name == audioName)
                {
                    return true;
                }
            }
        }

        return false;

    }
    /// <summary>
    /// 播放一个已经存在gaObj的音效
    /// </summary>
    /// <param name="audioName"></param>
    /// <returns></returns>
    public void PlayAudioActive(string audioName)
    {
        if (transform.Find(audioName) != null)
            transform.Find(audioName).GetComponent<AudioSource>().Play();
    }

    List<AudioSource> audioSourceList = new List<AudioSource>();
    public void PlayAudio(string name, int type = 1,bool DontDestroy = false)
    {
        // Type 1 needs sound on and type 0 needs music on; other type values are never blocked and
        // take the one-shot branch.
        if (type == 1 && !_audio || type==0 && !_music)
        {
            print("不播放");
            return;
        }
        GameObject obj = new GameObject();
        if (DontDestroy)
            DontDestroyOnLoad(obj);
        obj.transform.SetParent(this.transform);
        // The child takes the clip name, which lets PlayAudioActive find it with transform.Find.
        obj.name = name;
        audioSource = obj.AddComponent<AudioSource>();
        AudioClip audioClip = Resources.Load<AudioClip>("Audio/" + name);
        audioSource.clip = audioClip;
        if (type == 0)
        {
            audioSource.loop = true;
            if (name == "BGM")
                audioSource.volume = 0.5f;
            audioSourceList.Add(audioSource);
            audioSource.Play();
        }
        else
        {
            audioSource.Play();
            StartCoroutine(RemoveAudio(obj, audioSource));
           
        }
    }

    IEnumerator RemoveAudio(GameObject obj, AudioSource audioSource)
    {
        if (audioSource && obj!=null)
        {
            // The extra 0.3 seconds pads the clip length, so a 2-second clip's object is destroyed
            // after 2.3 seconds.
            yield return new WaitForSeconds(audioSource.clip.length + 0.3f);
            audioSourceList.Remove(audioSource);
            Destroy(obj);
        }
    }

    IEnumerator LoadMusic(string filepath, int type, GameObject obj)
    {
        yield return new WaitForSeconds(1.0f);
      


    }

  





}
