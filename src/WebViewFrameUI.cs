using UnityEngine;

/// <summary>
/// 网页查看器
/// </summary>
public class WebViewFrameUI : UIScene {
}
