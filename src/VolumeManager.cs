/*
 * On Awake, the singleton instance gets or adds a Volume component, then calls its setUp.
 */
using UnityEngine;

public class VolumeManager : Singleton<VolumeManager>
{
    public Volume volume;
    protected VolumeManager(){}
    private void Awake(){
        volume = Singleton<VolumeManager>.Instance.GetOrAddComponent<Volume>();
        volume.setUp();
    }

}
