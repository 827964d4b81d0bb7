using UnityEngine;

//相机视点
public enum CameraType{
	/// <summary>
	/// SetManager stores the camera choice as an int, so these positions should line up with that
	/// index.
	/// </summary>
	Left,
	Right,
	Center,
	Back,
	Forward,
}
public enum FlareType{

	Negative,
	Positive,
}


//关卡选择委托
public delegate void DelegateMapSelected(int i);


//游戏状态
public enum GameState  
{
    /// <summary>
    /// Order fixes each state's integer value; append rather than insert.
    /// </summary>
    HOME,//主页
  CARSSELECT,//选择车
    PAUSE,//暂停
    OVER,//结束
    PLAY,//进行中
    LEVEL,//选择关卡
}
