using UnityEngine;

/// <summary>
/// 3D GUI. Отображение чисел в линию.
/// </summary>
public class My3DGuiLineNumbers : MonoBehaviour
{
    Transform[] listNumbersTransform = new Transform[15];

    /// <summary>
    /// Тестовая позиция
    /// </summary>
    public Transform numberPos;
    /// <summary>
    /// Выравнивание текста по центру
    /// </summary>
    public bool textCenter;

    private Vector3 posNumber;
    private Vector3 sizeNumber;
    private Quaternion quatNumber;

    private int number;
    private float textCenterMove;
    /// <summary>
    /// Между числами пробел
    /// </summary>
    public float space;



    void Awake()
    {
        useGUILayout = false;
        posNumber = numberPos.localPosition;
        quatNumber = numberPos.localRotation;
        sizeNumber = numberPos.localScale;
        Destroy(numberPos.gameObject);
    }

    /// <summary>
    /// Отображение чисел
    /// </summary>
    /// <param name="num">Количество монет</param>
    public void SetNumber(int num)
    {
        string c = num.ToString();
        SetNumber(c, false);
    }
    /// <summary>
    /// Отображение чисел
    /// </summary>
    /// <param name="num">Количество монет</param>
    public void SetNumber(int num, bool fontBlack)
    {
        string c = num.ToString();
        SetNumber(c, fontBlack);
    }
    /// <summary>
    /// Отображение чисел
    /// </summary>
    /// <param name="s">Строка с числом</param>
    public void SetNumber(string s, bool fontBlack = false)
    {
        Reset(); //Сброс текста

        int length = s.Length;
        if (length > listNumbersTransform.Length)
            length = listNumbersTransform.Length; //Чтобы влезла в массив

        for (int i = 0; i < length; i++)
        {
            if (i < listNumbersTransform.Length) //Проверка чтобы влезла в массив
            {
                int number = s[i] - 48; //Получить первоначальное число
                int k = length - 1 - i; //Присвоить правильную позицию для записи числа в массив

                GameObject go = (GameObject)Instantiate(ControllerObjectLoad.thisLink.Numbers[number]);
                Transform t = go.transform;
                t.transform.parent = gameObject.transform;
                if (fontBlack)
                    go.renderer.material = ControllerObjectLoad.thisLink.fontBlack;

                t.localPosition = posNumber;
                t.localPosition -= new Vector3(space * k, 0, 0);
                t.localRotation = quatNumber;
                t.localScale = sizeNumber;

                listNumbersTransform[k] = t; //Запись в массив для сброса потом
            }
            else
                break;
        }

        if (textCenter)
        {
            textCenterMove = space * length/ 2f - space/2;
            for (int i = 0; i < listNumbersTransform.Length; i++) //Все числа переместить по центру
            {
                Transform t = listNumbersTransform[i];
                if (t != null)
                    t.localPosition += new Vector3(textCenterMove, 0,0);
            }
        }
    }

    /// <summary>
    /// Сбросить записанные в данный момент числа
    /// </summary>
    public void Reset()
    {
       for (int i = 0; i < listNumbersTransform.Length; i++)
        {
            if(listNumbersTransform[i] != null)
            {
                Destroy(listNumbersTransform[i].gameObject);
                listNumbersTransform[i] = null;
            }
        }
    }
}
