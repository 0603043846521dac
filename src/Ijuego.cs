/// <summary>
/// Game-scene contract covering drawing and spawning objects, walking by angle and stopping, lock
/// count and timer queries, effects by index, and win, loss and game-over signals.
/// </summary>
public interface Ijuego
{
    void draw(int tipo,float x,float z,bool espuerta,int val);
    void cargaObj(int tipo,UnityEngine.Vector3 pos,UnityEngine.Quaternion rot);
    int getCandados();
    string getTiempo();
    void camina (float angulo);
    void alto();
    void Fx(int i);

    void menosCandados();

    bool getFinal();
    void winner();
    byte getZombieStatus();
    void gameOver();
    UnityEngine.Vector3 getPos();

    void loose();
}
