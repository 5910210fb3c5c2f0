using UnityEngine;

/// <summary>
/// 3D GUI. Отображение количества.
/// </summary>
public class My3DGuiNumber : MonoBehaviour
{
    /// <summary>
    /// 10 обычных цифр
    /// </summary>
    public Transform[] complectNumbers;

    /// <summary>
    /// Позиции каждой цифры
    /// </summary>
    private Vector3[] posNumber;
    /// <summary>
    /// Размеры каждой цифры
    /// </summary>
    private Vector3[] sizeNumber;
    /// <summary>
    /// Углы каждой цифры
    /// </summary>
    private Quaternion[] quatNumber;

    /// <summary>
    /// Список объектов 3д для отображения чисел, самих цифр, 
    /// если цифра такое же как была прежде, то она не возмется ещё раз и не обновится.
    /// </summary>
    private GameObject[] listNumbers;
    /// <summary>
    /// Храним какие цифры можно сейчас какие нет, если меняются - обновляем.
    /// </summary>
    int[] howNumber;

    /// <summary>
    /// Размер массива цифр
    /// </summary>
    private int length;


    void Awake()
    {
        useGUILayout = false;

        length = complectNumbers.Length;

        if (length > 0)
        {
            posNumber = new Vector3[length];
            quatNumber = new Quaternion[length];
            sizeNumber = new Vector3[length];
            howNumber = new int[length];
            listNumbers = new GameObject[length];

            for (int i = 0; i < length; i++)
            {
                posNumber[i] = complectNumbers[i].transform.localPosition;
                quatNumber[i] = complectNumbers[i].transform.localRotation;
                sizeNumber[i] = complectNumbers[i].transform.localScale;

                Destroy(complectNumbers[i].gameObject); //Уничтожить
                howNumber[i] = -1;
            }
        }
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
    /// Установить Alpha
    /// </summary>
    public float SetAlpha
    {
        set
        {
            for (int i = 0; i < listNumbers.Length; i++)
            {
                if (listNumbers[i] != null)
                    listNumbers[i].renderer.material.SetColor("_TintColor", new Color(0.5f,0.5f,0.5f,value));
            }
        }
    }
    /// <summary>
    /// Отображение чисел
    /// </summary>
    /// <param name="s">Строка с числом</param>
    public void SetNumber(string s)
    {
        SetNumber(s, false);
    }
    /// <summary>
    /// Отображение чисел
    /// </summary>
    /// <param name="s">Строка с числом</param>
    public void SetNumber(string s, bool fontBlack)
    {
        int l =  s.Length;
        if (l > length)
            l = length; //Чтобы влезла в массив

        for (int i = 0; i < l; i++)
        {
            if (i < length) //Проверка чтобы влезла в массив
            {
                int number = s[i] - 48; //Получить первоначальное число
                int k = l - 1 - i; //Присвоить правильную позицию для записи числа в массив

                if (howNumber[k] != number) //Проверка, цифра в массиве такая же или другая
                {
                    if (howNumber[k] >= 0) //Если цифра не начальная, то удалить прежнюю
                        Destroy(listNumbers[k]);

                    GameObject go = (GameObject)Instantiate(ControllerObjectLoad.thisLink.Numbers[number]);
                    go.transform.parent = gameObject.transform;
                    if(fontBlack)
                        go.renderer.material = ControllerObjectLoad.thisLink.fontBlack;

                    //Присвоить позицию, углы и размеры без нарушения которых нельзя отобразить нормально
                    go.transform.localPosition = posNumber[k];
                    go.transform.localRotation = quatNumber[k];
                    go.transform.localScale = sizeNumber[k];
                    
                    listNumbers[k] = go; //Записать объект в массив для удаления
                    howNumber[k] = number;
                }
            }
            else
                break;
        }
        for (int k = l; k < length; k++)
        {
            if (howNumber[k] >= 0) //Удалить старшие цифры прежнего, более длинного числа
            {
                Destroy(listNumbers[k]);
                listNumbers[k] = null;
                howNumber[k] = -1;
            }
        }
    }

    /// <summary>
    /// Сбросить записанные в данный момент числа
    /// </summary>
    public void Reset()
    {       
        for (int i = 0; i < listNumbers.Length; i++)
        {         
            if (listNumbers[i] != null)
            {
                Destroy(listNumbers[i].gameObject);
                listNumbers[i] = null;
                howNumber[i] = -1;
            }
        }
    }
}
