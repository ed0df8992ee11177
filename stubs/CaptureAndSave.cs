//Stand-in for the device's screen capture into the photo album: the picture is a list of
//what the screen shows, each active SpriteRenderer's object and sprite, in data/album.
using System.IO;
using System.Linq;
using UnityEngine;

public class CaptureAndSave : MonoBehaviour
{
    public void CaptureAndSaveToAlbum()
    {
        string album = Path.Combine(Application.persistentDataPath, "album");
        Directory.CreateDirectory(album);
        string path = Path.Combine(album, "capture" + (Directory.GetFiles(album).Length + 1) + ".txt");
        File.WriteAllLines(path, Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<SpriteRenderer>())
            .Where(r => r != null).Select(r => r.name + " " + r.sprite?.name));
        Debug.Log("CaptureAndSave " + path);
    }
}
