/*
 * Floating number popup that faces the camera, rises, spins and then destroys itself. Add
 * instantiates the prefab and calls SetNumber at once, which builds one digit object per character
 * from cached template values. Start then destroys the template, turns the popup toward the camera
 * and lifts it 0.3 units, and Update moves and rotates it until angleY passes 90.
 */
using UnityEngine;

/// <summary>
/// 3D номер числа
/// </summary>
public class Nomber3D : MonoBehaviour
{
    Transform[] listNumbersTransform = new Transform[15];

    public Transform numberPos;
    public float space = 0.055f;
    public bool textCenter;

    private Vector3 posNumber;
    private Vector3 sizeNumber;
    private Quaternion quatNumber;

    private int number;
    private float textCenterMove;
    private Transform _transform;
    private Transform _camTrans;

    /// <summary>
    /// Public, so its starting value shortens or lengthens the popup's life; starting from 0 at 70
    /// degrees per second it lasts about 1.3 seconds.
    /// </summary>
    public float angleY;
    
    void Awake()
    {
        useGUILayout = false;
        _transform = transform;
        _camTrans = Camera.main.transform;

        // Cached because Start destroys the template; SetNumber reads only these copies.
        posNumber = numberPos.localPosition;
        quatNumber = numberPos.localRotation;
        sizeNumber = numberPos.localScale;
    }

    void Start()
    {
        Destroy(numberPos.gameObject);
        PointToCamera();
        _transform.position += new Vector3(0, 0.3f, 0);
    }

    void Update()
    {
        float plus = Time.deltaTime * 70;
        angleY += plus;

        _transform.position += new Vector3(0, Time.deltaTime*2, 0);
        _transform.Rotate(new Vector3(0, 0, plus));
        if (angleY > 90)
            Destroy(gameObject);
    }

    /// <summary>
    /// Направить прямо к камере
    /// </summary>
    void PointToCamera()
    {
        _transform.LookAt(_camTrans.position);
        // LookAt points forward at the camera; subtracting 180 from Y turns the object's back
        // toward it, and zeroing Z removes roll.
        _transform.localEulerAngles = new Vector3(_transform.localEulerAngles.x,
            _transform.localEulerAngles.y - 180, 0);
    }

    /// <summary>
    /// Отображение чисел
    /// </summary>
    /// <param name="num">Количество монет</param>
    public void SetNumber(int num)
    {
        string c = num.ToString();
        SetNumber(c);
    }
    /// <summary>
    /// Отображение чисел
    /// </summary>
    /// <param name="s">Строка с числом</param>
    public void SetNumber(string s)
    {
        int length = s.Length;
        if (length > listNumbersTransform.Length)
            length = listNumbersTransform.Length; //Чтобы влезла в массив

        for (int i = 0; i < length; i++)
        {
            if (i < listNumbersTransform.Length) //Проверка чтобы влезла в массив
            {
                // Subtracting 48, the character code of '0', turns a digit character into its
                // index in the Numbers array.
                int number = s[i] - 48; //Получить первоначальное число
                // The last character gets k = 0 at the template position and each earlier one sits
                // space * k further toward negative X, so digits read left to right.
                int k = length - 1 - i; //Присвоить правильную позицию для записи числа в массив

                GameObject go = (GameObject)Instantiate(ControllerObjectLoad.thisLink.Numbers[number]);
                Transform t = go.transform;
                t.transform.parent = _transform;

                t.localPosition = posNumber;
                t.localPosition -= new Vector3(space * k, 0, 0);
                t.localRotation = quatNumber;
                t.localScale = sizeNumber;

                listNumbersTransform[k] = t; //Записать объект в массив для удаления

            }
            else
                break;
        }
        // Equals space * (length - 1) / 2: for three digits and space 0.055, offsets 0, -0.055 and
        // -0.11 shift by 0.055 to 0.055, 0 and -0.055, centred on the template.
        textCenterMove = space * length / 2f - space / 2;
        for (int i = 0; i < listNumbersTransform.Length; i++) //Все числа переместить по центру
        {
            Transform t = listNumbersTransform[i];
            if (t != null)
                t.localPosition += new Vector3(textCenterMove, 0, 0);
        }
    }

    /// <summary>
    /// Добавить номер
    /// </summary>
    /// <param name="v3"></param>
    /// <param name="number"></param>
    public static void Add(Vector3 v3, int number)
    {
        GameObject go = (GameObject)Instantiate(ControllerObjectLoad.Nomber3D, v3, new Quaternion());
        Nomber3D n3d = go.GetComponent<Nomber3D>();
        go.transform.position = v3;

        n3d.SetNumber(number);
    }
}
