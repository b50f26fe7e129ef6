/// <summary>
/// What WLControl asks of every scene: init before the fade-in, start after it, report when finished,
/// and pass values between scenes by index.
/// </summary>
public interface IWLSceneControl {
	void sceneInit();
	void sceneStart();
	bool isSceneFinish();
	void setSceneValue(int index,int val);
	int getSceneValue(int index);
}
