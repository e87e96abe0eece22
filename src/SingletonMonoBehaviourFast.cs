using UnityEngine;

/// <summary>
/// シーンに一つだけ置くマネージャーの親クラス。Awakeで自分をInstanceにする。
/// </summary>
public class SingletonMonoBehaviourFast<T> : MonoBehaviour where T : SingletonMonoBehaviourFast<T> {

	public static T Instance { get; private set; }

	protected virtual void Awake () {
		Instance = (T)this;
	}
}
