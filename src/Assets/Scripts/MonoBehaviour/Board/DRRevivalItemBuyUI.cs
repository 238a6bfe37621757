using UnityEngine;

// 게임 중 부활 / 아이템 구매 창
public class DRRevivalItemBuyUI : MonoBehaviour
{
    public void DisAppearWindow()
    {
        gameObject.SetActive(false);
    }
}
