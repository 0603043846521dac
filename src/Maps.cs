/*
 * Keeps a level in one file, actual.xml, under the persistent data path, and moves it between the
 * scene, the disk and a server. The constructors write that file in different ways: from a
 * download, from the children of a maze transform, or by rewriting only the stored time. The empty
 * constructor writes nothing. parse reads the file back and hands every stored object to the game
 * through cargaObj, and getBytes returns the raw file for upload. Both of these expect a writer to
 * have run earlier.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Threading;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;


public class Maps {
    private Transform Maze;
    private float tiempo;

    private bool error;

    /* CargaObjetos*/
    public Maps(String url) {
        WWW www = new WWW(url);
        // Blocks the calling thread, checking every 200 ms until the download finishes.
        while (!www.isDone) {
            Thread.Sleep(200);
        }
        // An empty body counts as failure: the menu scene is loaded, and error makes parse return
        // without reading the file.
        if (www.bytes.Length == 0) {
            new GameData().interact(0);
            //regresa Error
            SceneManager.LoadScene("Menu");
            error = true;
            return;
        }
        String str = Encoding.UTF8.GetString(www.bytes);
        System.IO.File.WriteAllText(System.IO.Path.Combine(Application.persistentDataPath, "actual.xml"), str);
    }

    /* subeObjetos */
    public Maps() {

    }

    /*putCero */
    public Maps(float tiempo) {
        /* primero toma el xml guardado */
        XmlSerializer ser = new XmlSerializer(typeof(XmlObj));
        XmlObj xmlg;
        using (FileStream fs1 = new FileStream(Path.Combine(Application.persistentDataPath, "actual.xml"), FileMode.Open)) {
            xmlg = (XmlObj)ser.Deserialize(fs1);
        }
        xmlg.tiempo = tiempo;
        /* y le cambia el tiempo */
        using (FileStream fs1 = new FileStream(Path.Combine(Application.persistentDataPath, "actual.xml"), FileMode.Create)) {
            ser.Serialize(fs1, xmlg);
        }
    }



    public Maps(Transform Maze) {
        this.Maze = Maze;
        // With no children nothing is written, so actual.xml keeps what it held before.
        if (Maze.childCount != 0) {
            creaString(0);
        }
    }

    /* serializa para mandar por http */
    public byte[] getBytes() {
        byte[] nwBytes;
        using (FileStream fs1 = new FileStream(Path.Combine(Application.persistentDataPath, "actual.xml"), FileMode.Open)) {
            nwBytes = new byte[fs1.Length];
            fs1.Read(nwBytes, 0, (int)fs1.Length);
        }
        return nwBytes;
    }


    /* guarda en XML */

    private void creaString(float tiempo) {
        // Type codes come from the clone name: 0 wall, 1 coin, 2 door, 3 anything else. cargaObj
        // maps them back to prefabs in the same order. Time and ids start at 0.
        int nwMax = Maze.childCount;
        XmlObj xml = new XmlObj(nwMax);
        xml.tiempo = tiempo;
        xml.ids = 0;
        for (int i = 0; i < nwMax; i++) {
            Transform hijo = Maze.GetChild(i);
            Objx n = new Objx();
            if (hijo.gameObject.name == "pared(Clone)") {
                n.tipo = 0;
            } else if (hijo.gameObject.name == "Moneda(Clone)") {
                n.tipo = 1;
            } else if (hijo.gameObject.name == "puerta(Clone)") {
                n.tipo = 2;
            } else {
                n.tipo = 3;
            }
            n.pos = hijo.position;
            n.rot = hijo.rotation;
            xml.l[i] = n;
        }
        XmlSerializer ser = new XmlSerializer(typeof(XmlObj));
        using (FileStream fs1 = new FileStream(Path.Combine(Application.persistentDataPath, "actual.xml"), FileMode.Create)) {
            ser.Serialize(fs1, xml);
        }
    }

    /* regresa tiempo */
    public float getTiempo() {
        return tiempo;
    }

 

    /* Parsea y carga los objetos */
    public void parse(Ijuego c) {
        if (error) {
            return;
        }
        /* si lo puede cargar */
        XmlSerializer ser = new XmlSerializer(typeof(XmlObj));
        XmlObj xmlg;
        using (FileStream fs1 = new FileStream(Path.Combine(Application.persistentDataPath, "actual.xml"), FileMode.Open)) {
            xmlg = (XmlObj)ser.Deserialize(fs1);
        }
        // Restores the stored time for getTiempo and publishes the stored ids through GameData
        // before any object is created.
        tiempo = xmlg.tiempo;
        GameData.ids = xmlg.ids;
        foreach (Objx item in xmlg.l) {
            c.cargaObj(item.tipo,item.pos,item.rot);
        }
        
    }
}

public class Objx {
    public int tipo;
    public Vector3 pos;
    public Quaternion rot;

    public Objx() {

    }
}

[XmlRoot("Objetos")]
public class XmlObj {
    [XmlArray("Lista"), XmlArrayItem("Obj")]
    public Objx[] l;
    public float tiempo;

    public int ids;

    public XmlObj() {

    }

    public XmlObj(int n) {
        l = new Objx[n];
    }


}
