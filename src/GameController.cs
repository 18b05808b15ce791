using UnityEngine;

/// <summary>
/// Drives one puzzle round: a 6x6 board held in the middle of an 18x18 grid (rows and columns
/// 6..11), row and column drags, match scanning, cascades, bonus balls, timer and the win or lose
/// screens.
/// </summary>
public class GameController : MonoBehaviour {

	#region Объявление полей
	/// <summary>
	/// Seconds elapsed in the round; Update adds Time.deltaTime each frame until it reaches
	/// gameTime.
	/// </summary>
	public double myTime;
	public double gameTime; //время
	public float levelScore; //максимальный счет уровня
	public float score; //текущее количество очков
	public UILabel labTime; //таймер
	public UILabel labScore; //вывод кол-ва очков
	public UILabel labResult; //поздравление
	public UILabel labMaxScore; //выивод рекорда
	public UIPanel resultPanel; //таблица результата
	public int kolCoinsForWin; //кол-во монет за уровень
	public int kolRadostForWin; //кол-во радости за уровень
	public Camera myMainCam;
	public AudioClip audioVzriv;
	public AudioClip audioLevel; //музыка уровня
	public AudioClip audioTimeOut; //музыка конца игры - время истекло
	public AudioClip audioButton; //звук нажатия
	public GameObject particleVzriv; //система спецэффектов при взрыве
	public GameObject[] ballPrefabs; //префабы шаров
	public bool isBallTouchBegan; //нажатие на шар(сяар) шар
	public bool isMove; //нельзя нажимать на шары, они двигаются
	public int touchBallTag; //тэг нажатого шара(катушки)
	public Vector2 startTouchPoint; //положение пальца на экране в момент начала перетаскивания линии
	public Texture[] textureBall; //текстуры шаров

	/// <summary>
	/// Accumulates score from explosions, capped at levelScore in deleteAndMove; only written here.
	/// </summary>
	private float tempScore; //временно накопленные очки за взрывы шаров, если за 1 раз произошел взрыв и 
							//удаление более двух блоков, то очки за взрыв начисляются с увеличенным коэффициентом
	private float rightBorder; //границы перетаскивания шаров
	private float leftBorder;
	private float topBorder;
	private float bottomBorder;
	private int touchRow; //строка, что трогают
	private int touchColl; //столбейц, что трогают
	/// <summary>
	/// Side length used by the scan methods; scanNewStarArr sets it to 6 before any scan.
	/// </summary>
	private int n; //кол-во шаров в линии
	private int kolBlokov;//кол-во взорванных блоков 
	//массив, где хранится информация об шарах на экране
	//индекс процесса [0][0]..[18][18] - содержит тип шара (или 6(?) или < 0 - пустая ячейка)
	//индекс процесса [0][0]..[18][18] - содержит тэг шара
	//индекс стоблец [0][0]..[0][4] - содержит координату x 
	//индекс стоблец [0][0]..[0][4] - содержит координату y
	private float[,,] stars = new float[18, 18, 5]; 
	//массив, содержащий занятые номера под тэги (44 = true)
	private bool[] tagArray = new bool[100];
	//массив, что используется для проверки образования сплошных линий 
	//индекс процесса [0][0]..[4][4] - содержит тип шара (или 6 или < 0 - пустая ячейка)
	//индекс процесса [0][0]..[3][4] - содержит 0 в 3 (4-ом?) индексе, если обработка еще не происходила, 
	//                                 кол-во удаленных шаров за все отработки - при удалении,
	//                                 или флаг бонуса
    //индекс стоблец [0][0]..[0][1] - тэг шара данного типа
	//индекс стоблец [0][0]..[0][1] - номер блока(создан для того, чтобы узнать, сколько к одному блоку 
	//                                причасло новых блоков, а так же за сколько удалились все блоки данного типа)
	private float[,,] newStarArr = new float[12, 6, 4];
	/// <summary>
	/// Counted up once a second by counterBonusStar; a bonus is placed when it reaches
	/// bonusInterval outside a scan.
	/// </summary>
	private int counter; //счетчик бонуса 
	/// <summary>
	/// Points indexed by the number of balls in one exploded block; entries 0..2 stay zero so short
	/// runs score nothing.
	/// </summary>
	private int[] scoreBlock = new int[15]; //кол-во очков в двумерном масиве
	public bool isEnableTouchMove; //разрешает водить по экрану линией
	private bool firstScan = false; //true если тронули кнопку
	private bool isScanOrDel = false; //в данный момент опрос, доступен таймер бонуса
	private Vector3 ballVectorWorld; //координата тронутого шара
	private Vector3 ballScreenPoint; //
	private float[,] kolStarInBlock = new float[10, 4]; //кол-во[n][0], координата x[n][1], координата y[n][2] взорванных звезд в блоке n
	private bool isTimeOut = false;
	private bool isPause = false;
	private bool isGameOver = false;
	private bool isGameWin = false;
	private int bonusInterval = 20; //0 время ожидания бонуса в секундах
	/// <summary>
	/// -13 marks "no bonus ball active"; destroyBonus does nothing while either field holds it.
	/// </summary>
	private int currBonusTag = -13; //тэг шара с бонусом
	private int currBonusType = -13; //тип шара с бонусом
	private bool isGoriz = true; //двигают горизонтально
	#endregion

	void Start () {
		labTime = GameObject.Find ("labTime").GetComponent<UILabel>();
		labScore = GameObject.Find ("labScore").GetComponent<UILabel>();
		resultPanel = GameObject.Find ("resultPanel").GetComponent<UIPanel> ();
		labResult = GameObject.Find ("labResult").GetComponent<UILabel> ();
		labMaxScore = GameObject.Find ("labMaxHight").GetComponent<UILabel> ();
		myMainCam = GameObject.Find ("Main Camera").GetComponent<Camera>();
		resultPanel.alpha = 0;
		// Viewport width that keeps the camera's share of the screen square on any aspect ratio,
		// e.g. 1920x1080 gives 1080*0.55/1920 = 0.309, centred by (1-0.309)/2 = 0.345.
		float camY = (float)Screen.height*0.55f/Screen.width;
		myMainCam.rect = new Rect((1-camY)/2, 0.225f, camY, 0.55f);

		//для работы скрита массив ТагАррей = лож до создания звезд
		for (int i = 0; i < 100; i++) {
			tagArray [i] = false;
		}


		//создание таблицы кол-ва очков
		for (int i = 0; i < 15; i++) {
			scoreBlock [i] = 0;
		}
		// Points per block size: 3 balls give 10, 4 give 15, 5 give 20, up to 14 giving 65.
		for (int i = 3; i < 15; i++) {
			scoreBlock [i] = 10 + 5 * (i - 3);
		}

		//создание и размещение на поле шаров
		int rand = 0; //для получения текстуры(типа звезды)
		int svobTag = 0; //для получения и записи ID звезды
		for (int star = 6; star < 12; star++) {
			for (int star1 = 6; star1 < 12; star1++) {
				//заполнение массива и получение текстуры
				rand = Random.Range (0, 7);
				stars [star, star1, 0] = rand;
				//заполнение массива и получениеID
				stars [star, star1, 1] = svobTag; 
				tagArray [svobTag] = true;

				//рассчет координаты х
				float cordX = -8.5f + star1;
				// Balls spawn 3 units above their cell and iTween moves them down by 3, so stars
				// keeps the resting y, not the spawn y.
				float cordY = -8.5f + star + 3; //смещение для нахождения звезд в пределах стены
				//заполнение массива координат
				stars [star, star1, 2] = cordX;
				stars [star, star1, 3] = cordY - 3; //обратное смещение
				stars [star, star1, 4] = 0; //координата z

				GameObject instansStar = (GameObject)Instantiate (ballPrefabs [rand], new Vector3 (cordX, cordY, 0), Quaternion.identity);
				Properties myStar = instansStar.GetComponent<Properties> ();
				myStar.myTag = svobTag; //заполнение тага шара
							
				svobTag ++;
				// Higher rows take longer to fall, e.g. row 6 takes 0.75 s and row 11 about 1.38
				// s.
				float timeAnimate = star/8f;
				iTween.MoveBy(instansStar, iTween.Hash ("y", -3, "time", timeAnimate, "delay", 0f, "easeType","easeOutExpo"));
			}
		}
		// Drag limits are the outer cell centres of the board, so a dragged point stays inside the
		// 6x6 area.
		rightBorder = stars [6, 11, 2];
		leftBorder = stars [6, 6, 2];
		bottomBorder = stars [6, 6, 3];
		topBorder = stars [11, 6, 3];
		// newStarArr is the 0-based 6x6 copy that scanning works on; row r and column c here are
		// stars[r+6, c+6].
		for (int star = 6; star < 12; star++) {
			for (int star1 = 6; star1 < 12; star1++) {
				newStarArr [star - 6, star1 - 6, 0] = stars [star, star1, 0];
				newStarArr [star - 6, star1 - 6, 1] = stars [star, star1, 1];
			}
		}
		// Touches are blocked until the delayed first scan ends; if it finds an opening match it
		// cascades, otherwise it clears isMove.
		isMove = true; //вдрубают изначацльно 2 раза сканирование 
										//первый - если сразу есть взорвавшие, второй - если нет и убрать isMove
		Invoke ("scanArrayAndResult", 1.5f);
		// Ticks the bonus counter once a second from the start.
		InvokeRepeating ("counterBonusStar", 0, 1);

	}

	/// <summary>
	/// Linear search over every ball object, so each call costs one scene-wide lookup; returns null
	/// if no ball has that tag.
	/// </summary>
	GameObject getBallByTag(int findTag){
		////находим шар по тагу
		GameObject[] balls = GameObject.FindGameObjectsWithTag("tagBall");
		
		foreach(GameObject ball in balls){
			Properties prop = ball.GetComponent<Properties>();
			if(prop.myTag == findTag){
				return ball;
			}
		}	
		return null;
	}

	void otobrGui(){
		//вывод данных на экран
		double myTimeGui = gameTime - myTime;
		// Hours are split off only to get minutes and seconds; the label shows mm:ss, so a round
		// over an hour shows minutes modulo 60.
		int hours = (int)myTimeGui/3600;
		int minutes = (int)(myTimeGui - hours*3600) / 60;
		int seconds = (int)(myTimeGui - hours*3600 - minutes*60);
		labTime.text = string.Format("Time: {0:D2}:{1:D2}", minutes, seconds);
		labScore.text = "Score: " + score;
	}

	void Update () {

		if (!isTimeOut && !isGameOver && !isGameWin ) {
			otobrGui();
			myTime += Time.deltaTime;
			if (myTime >= (gameTime)) {//если врем вышло
				vklTimeOut();
				isTimeOut = true;
			}

			// Runs once per touch start: finds the touched cell and prepares wrap-around copies
			// for a horizontal drag.
			if(isBallTouchBegan && !isMove){ //нажатие на шар и разрешено тягать шары
				for(int i=6; i<12; i++){
					for(int j=6; j<12; j++){
						if(stars[i, j, 1] == touchBallTag){ //нашли тронутый шар по тэгу
							touchRow = i;
							touchColl = j;
							//запоминаем координаты шара и его координаты
							ballVectorWorld = new Vector3(stars[i, j, 2], stars[i, j, 3], stars[i, j, 4]);
							ballScreenPoint = Camera.main.WorldToScreenPoint(ballVectorWorld); //получили точку для перемещения
						}
					}
				}
				isBallTouchBegan = false; //неткасание тяг на экран если экран не был нажат на одном
										  //из шаров тагет
				isEnableTouchMove = true; //разрешить движение пальцем по экрану при нажатии на один из тагет
				isGoriz = true;

				//дорисовываем дополнительные шары по бокам
				for(int i=0; i<18; i++){
					if(i < 6 || i >=12){
						//определяем тип шара для перетаскиваемого дополнительного
						stars[touchRow, i, 0] = stars[touchRow, i%6+6, 0];

						//считаем координату для перетаскиваемого дополнительного
						float x = -8.5f  + i;
						float y = -8.5f  + touchRow;

						//загружаем шар
						GameObject instansStar = (GameObject)Instantiate (ballPrefabs [(int)stars[touchRow, i, 0]], 
						                                                  new Vector3 (x, y, 0), Quaternion.identity);
						//определяем тэг шара
						Properties myStar = instansStar.GetComponent<Properties> ();
						myStar.myTag = 100 + i;
						stars[touchRow, i, 2] = x;
						stars[touchRow, i, 3] = y;
						stars[touchRow, i, 4] = 0;
						stars[touchRow, i, 1] = myStar.myTag;
					}
				}
			}

			//если есть касание
			if(Input.touchCount > 0){
				if (Input.GetTouch(0).phase == TouchPhase.Moved && isEnableTouchMove && !isMove) {
					
					// Uses the touched ball's screen depth so ScreenToWorldPoint lands on the ball
					// plane.
					Vector3 currentScreenPoint = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, ballScreenPoint.z);
					Vector3 currentPosition = Camera.main.ScreenToWorldPoint(currentScreenPoint);
					//проверяем гарицы перетаскивания, если палецдвигается за границу
					//линия ставится в последнюю точку на границе, смотрим для сдвига по гаризонтали и вертикали
					if(currentPosition.x > rightBorder){
						currentPosition = new Vector3(rightBorder, currentPosition.y, currentPosition.z);
					}else if(currentPosition.x < leftBorder){
						currentPosition = new Vector3(leftBorder, currentPosition.y, currentPosition.z);
					}
					if(currentPosition.y > topBorder){
						currentPosition = new Vector3(currentPosition.x, topBorder, currentPosition.z);
					}else if(currentPosition.y < bottomBorder){
						currentPosition = new Vector3(currentPosition.x, bottomBorder, currentPosition.z);
					}
					//считаем смещение 
					float xx = currentPosition.x - ballVectorWorld.x;
					float yy = currentPosition.y - ballVectorWorld.y;
					//сам сдвиг
					if(Mathf.Abs(xx) > Mathf.Abs(yy) && Mathf.Abs(yy)<=0.5f){
						// Switching from vertical to horizontal: the column copies (tags 200+i)
						// are destroyed, the column is put back, and row copies are spawned again.
						if(!isGoriz){
							isGoriz = true;
							//восстановление лишних шаров в ряду (если их перетаскивай что-то то вертикально)
							//удаление шаров с вертикали
							for(int i=0; i<6; i++){
								GameObject instansStar = getBallByTag(200 + i);
								Destroy(instansStar);								
							}//удаление лишних шаров из вертикального ряда
							for(int i=12; i<18; i++){
								GameObject instansStar = getBallByTag(200 + i);
								Destroy(instansStar);//удаление шаров с вертикали
							}//удаление лишних шаров из вертикального ряда

							//востанавливаем основные шары по горизон
							for(int i=6; i<12; i++){
								//находим основной шар
								GameObject instansStar = getBallByTag((int)stars[i, touchColl, 1]);
								//перемещение на место основной шар
								instansStar.transform.position = new Vector3(stars[i, touchColl, 2], stars[i, touchColl, 3], 0);
							}
							
							//дорисовываем дополнительные шары по бокам
							for(int i=0; i<18; i++){
								if(i < 6 || i >=12){
									//определяем тип шара для перетаскиваемого дополнительного
									stars[touchRow, i, 0] = stars[touchRow, i%6+6, 0];
									
									//считаем координату для перетаскиваемого дополнительного
									float x = -8.5f  + i;
									float y = -8.5f  + touchRow;
									
									//загружаем шар
									GameObject instansStar = (GameObject)Instantiate (ballPrefabs [(int)stars[touchRow, i, 0]], 
									                                                  new Vector3 (x, y, 0), Quaternion.identity);
									//определяем тэг шара
									Properties myStar = instansStar.GetComponent<Properties> ();
									myStar.myTag = 100 + i;
									stars[touchRow, i, 2] = x;
									stars[touchRow, i, 3] = y;
									stars[touchRow, i, 4] = 0;
									stars[touchRow, i, 1] = myStar.myTag;
								}
							}
						}
						// All 18 balls in the row, copies included, follow the finger from their
						// stored positions.
						for(int i=0; i<18; i++){
							GameObject instansStar = getBallByTag((int)stars[touchRow, i, 1]);
														
							instansStar.transform.position = new Vector3(stars[touchRow, i, 2] + xx, stars[touchRow, i, 3], 0);
													
						}
					}else if(Mathf.Abs(yy) > Mathf.Abs(xx) && Mathf.Abs(xx)<=0.5f){
						// Switching from horizontal to vertical mirrors the block above, with
						// column copies tagged 200+i.
						if(isGoriz){
							isGoriz = false;
							//восстановление лишних шаров в горизонтальном (если перетаскивали что-то по горизонтали)
							//удаление шаров с горизонтали
							for(int i=0; i<6; i++){
								GameObject instansStar = getBallByTag(100 + i);
								Destroy(instansStar);								
							}//удаление лишних шаров из горизонтального ряда
							for(int i=12; i<18; i++){
								GameObject instansStar = getBallByTag(100 + i);
								Destroy(instansStar);								
							}
							
							//востанавливаем основные шары по вертикали
							for(int i=6; i<12; i++){
								//находим основной шар
								GameObject instansStar = getBallByTag((int)stars[touchRow, i, 1]);
								//перемещение на место основной шар
								instansStar.transform.position = new Vector3(stars[touchRow, i, 2], 
								                                             stars[touchRow, i, 3], 0);
							}
							
							//дорисовываем дополнительные шары слева и справа
							for(int i=0; i<18; i++){
								if(i < 6 || i >=12){
									//определяем тип шара для перетаскиваемого дополнительного
									stars[i, touchColl, 0] = stars[i%6+6, touchColl, 0];
									
									//считаем координату для перетаскиваемого дополнительного
									float x = -8.5f  + touchColl;
									float y = -8.5f  + i;
									
									//загружаем шар
									GameObject instansStar = (GameObject)Instantiate (ballPrefabs [(int)stars[i, touchColl, 0]], 
									                                                  new Vector3 (x, y, 0), Quaternion.identity);
									//определяем тэг шара
									Properties myStar = instansStar.GetComponent<Properties> ();
									myStar.myTag = 200 + i;
									stars[i, touchColl, 2] = x;
									stars[i, touchColl, 3] = y;
									stars[i, touchColl, 4] = 0;
									stars[i, touchColl, 1] = myStar.myTag;
								}
							}
						}
						//если сдвигается линия по вертикали
						for(int i=0; i<18; i++){
							//находим шар
							GameObject instansStar = getBallByTag((int)stars[i, touchColl, 1]);
							
							instansStar.transform.position = new Vector3(stars[i, touchColl, 2], 
							                                             stars[i, touchColl, 3] + yy, 0);
							
						}
					}
					
					
				}
				
			}

			//если отпустили палец или нет тачей то сдвинуть 
			if(((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended && isEnableTouchMove && !isMove) || (Input.touchCount == 0 && isEnableTouchMove && !isMove))){  
				isEnableTouchMove = false;
				// Set first so no later touch frame moves the line while the result is scanned and
				// animated.
				isMove = true; //чтобы икинуть последнее перетаскивание
				for(int i=6; i<12; i++){
					for(int j=6; j<12; j++){
						newStarArr[i-6, j-6, 0] = stars[i, j, 0];
						newStarArr[i-6, j-6, 1] = stars[i, j, 1];
					}
				}
				
				//смещение трогаемого шара
				GameObject instansStar = getBallByTag(touchBallTag);
				Vector3 instansStarVector = instansStar.transform.position;

				//определяем колво смещения для строки и колонки
				if(isGoriz){
					int kol = 0;
					//вычисляем сдвиг от координаты, где начали перетаскивать
					float xx = instansStarVector.x - ballVectorWorld.x;
					//высчитывам кол-во шагов сдвига (строками)
					kol = (int)xx;
					if(Mathf.Abs(xx - kol)>=0.5){
						kol = xx > 0 ? kol+1:kol-1;
					}

					
					//временная таблица для хранения сдвинутого ряда
					float[,] arr1 = new float[6,2];
					
					//делаем смещение
					for(int i=0; i<6; i++){
						//колонка
						int kol1 = i+kol;
						// Shifted positions wrap around the six cells, e.g. index 4 moved by 3
						// goes to 1.
						if(kol1 >= 6){
							kol1 -= 6;
						}
						if(kol1 < 0){
							kol1 += 6;
						}
						// Writes into a temporary row so sources are not overwritten before they
						// are read.
						arr1[kol1, 0] = newStarArr[touchRow-6, i, 0];
						arr1[kol1, 1] = newStarArr[touchRow-6, i, 1];
					}
					
					//копируем временный массив в основной
					for(int i=0; i<6; i++){
						newStarArr[touchRow-6, i, 0]= arr1[i, 0];
						newStarArr[touchRow-6, i, 1]= arr1[i, 1];
					}
				}else{
					int kol = 0;
					//вычисляем сдвиг от координаты, где начали перетаскивать
					float yy = instansStarVector.y - ballVectorWorld.y;
					//высчитывам кол-во шагов сдвига (строками)
					kol = (int)yy;
					if(Mathf.Abs(yy - kol)>=0.5){
						kol = yy > 0 ? kol+1:kol-1;
					}
					
					//временная таблица для хранения сдвинутого ряда
					float[,] arr2 = new float[6,2];
					
					//делаем смещение
					for(int i=0; i<6; i++){
						//ряд
						int i1 = i+kol;
						if(i1 >= 6){
							i1 -= 6;
						}
						if(i1 < 0){
							i1 += 6;
						}
						arr2[i1, 0] = newStarArr[i, touchColl-6, 0];
						arr2[i1, 1] = newStarArr[i, touchColl-6, 1];
					}
					
					//копируем временный массив в основной
					for(int i=0; i<6; i++){
						newStarArr[i, touchColl-6, 0]= arr2[i, 0];
						newStarArr[i, touchColl-6, 1]= arr2[i, 1];
					}
				}
				// Tells scanArrayAndResult that this scan follows a player move, so it cleans up
				// copies or slides the line back.
				firstScan = true;
				scanArrayAndResult();
			}
		}
	}

	/// <summary>
	/// One scan step: if a match exists, commit the board, apply bonuses and call deleteAndMove,
	/// which reschedules this method until no match is left.
	/// </summary>
	void scanArrayAndResult(){//ощуествляет сканирования массива и удаление шаров, перемещение его и выдает открешний результат по ощуествлению хода
		isScanOrDel = true;
		if(scanNewStarArr()){ //ищем взрыв 
			//при взрыве если тянули то вернуть шарики назад  и отсоединить возникшие со старого массива
			for(int i=0; i<6; i++){
				for(int j=0; j<6; j++){
					// On a match the shifted newStarArr becomes the real board and every ball
					// snaps to its cell centre.
					stars[i+6, j+6, 0] = newStarArr[i, j, 0];
					stars[i+6, j+6, 1] = newStarArr[i, j, 1];		
					//переменщаем исходная звезда
					GameObject instansStar = getBallByTag((int)stars[i+6, j+6, 1]);
					instansStar.transform.position = new Vector3(stars[i+6, j+6, 2], stars[i+6, j+6, 3], 0);
				}
			}

			if(firstScan){ //первый раз уничтожаем возникшие шары после перетаскивания
				firstScan = false;
				//почистить доп массив если первый раз изменение в массиве
				
				//удаляем все шары которые перетаскивали обычные и которые возникли из-за сдвига
				if(isGoriz){
					for(int i=0; i<18; i++){
						if(i < 6 || i >=12){
							GameObject instansStarClear = getBallByTag((int)stars[touchRow, i, 1]);
							Destroy(instansStarClear);
						}
					}
				}else{
					for(int i=0; i<18; i++){
						if(i < 6 || i >=12){
							GameObject instansStarClear = getBallByTag((int)stars[i, touchColl, 1]);
							Destroy(instansStarClear);
						}
					}
				}
				
			}//конец уничтожения лишних шаров
			
			//блок проверки бонусных шаров
			for(int i=0;i<6;i++){
				for(int j=0;j<6;j++){
					// A bonus ball in a matched block marks its whole 3x3 neighbourhood, clipped
					// to the board, for removal.
					if(newStarArr[i,j,3] != 0) //флаг онусной функции, саму звезду ищем по тэгу
					{
						GameObject instansStar = getBallByTag((int)newStarArr[i,j,1]);//находим бонусную звезду по тэгу
						Properties prop = instansStar.GetComponent<Properties>();
						if(prop.bonus) //если бонусные шары
						{
							Debug.Log("bonus row="+i +" col="+j);
							// Column 2 is read as the "bonus type"; deleteAndMove overwrites that
							// column with move offsets.
							float bonusType = newStarArr[i,j,2];//тип бонусного шара
							for(int row = i-1; row<=i+1; row++){ //преобразуем в такие шары окружающие бонусную звезду
								for(int col = j-1; col<=j+1; col++){
									Debug.Log("d="+row+" t="+col);
									if(row >= 0 && row < 6 && col >= 0 && col < 6){ //в границах масива
										newStarArr[row,col,3] = 1;
										newStarArr[row,col,2] = bonusType;
									}
								}
							}
						}
					}
				}
			}//конец проверки бонусных шаров

			deleteAndMove(); //убираем шары и смещаем 
		}else{ //нет взрыва
			// A move with no match is undone: every ball in the line slides back, and copies are
			// destroyed when their animation ends.
			if(firstScan){//первый раз заходим в это условие
				//по firstScan если тронули, то нужно сдвинуть массив назад, если тронули и отпустили
				if(isGoriz){
					for(int i=0; i<18; i++){
						GameObject instansStar = getBallByTag((int)stars[touchRow, i, 1]);
						//анимация сдвига
						float  time = 0.18f * Mathf.Abs(instansStar.transform.position.x - stars[touchRow, i, 2]);
						iTween.MoveTo(instansStar, iTween.Hash("position", new Vector3(stars[touchRow, i, 2], stars[touchRow, i, 3], 0), 
						                                  "time", time, "delay", 0f, "easeType","easeOutExpo"));
						if(i < 6 || i >= 12){
							Destroy(instansStar, time);
						}
						if(i == 11){
							// Touch input reopens when the line is back and its copies are gone.
							Invoke("setIsMoveNo", time);
						}
					}
				}else{
					for(int i=0; i<18; i++){
						GameObject instansStar = getBallByTag((int)stars[i, touchColl, 1]);
						//анимация сдвига
						float  time = 0.18f * Mathf.Abs(instansStar.transform.position.y - stars[i, touchColl, 3]);
						iTween.MoveTo(instansStar, iTween.Hash("position", new Vector3(stars[i, touchColl, 2], stars[i, touchColl, 3], 0), 
						                                       "time", time, "delay", 0f, "easeType","easeOutExpo"));//анимация сдвига
						if(i < 6 || i >= 12){
							Destroy(instansStar, time);
						}
						if(i == 11){
							Invoke("setIsMoveNo", time);
						}

					}
				}
				
			}else{//выхода через ветку первый раз
				isMove = false;
				if(!hodIs()){
					//проверка есть ли шары для перемещения	
					Debug.Log ("GAME OVER");
					isGameOver = true;
					vklGameOver();
				}
			}
			//наиболее часто - это выполняется, если нет взрывов после сдвига
			isScanOrDel = false;
		}
	}

	void setIsMoveNo(){
		isMove = false;
	}
	
	/// <summary>
	/// Returns true if any straight run of three equal types exists; every matched ball gets a
	/// block number (1, 2, ...) in column 3.
	/// </summary>
	bool scanNewStarArr(){
		n = 6;
		int kolBlokov = 0;
		for (int i = 0; i < n; i++) {
			for (int j = 0; j < n; j++) {
				// Column 3 holds block numbers from the previous pass and must be cleared first,
				// since 0 means "not yet in a block".
				newStarArr [i, j, 3] = 0;
			}
		}

		for(int i=0; i<n; i++){
			for(int j=0; j<n; j++){
				//проверка для столбцов
				if(i<n-2)
				{
					// Non-short-circuit & evaluates all three comparisons; it gives the same
					// result as && here because none has side effects.
					if(newStarArr[i,j,0] == newStarArr[i+1,j,0] 
					   & newStarArr[i,j,0] == newStarArr[i+2,j,0] & newStarArr[i,j,3] == 0) 
					{
						kolBlokov ++;
						proverkaStolb(kolBlokov, (int)newStarArr[i,j,0], i, j, 3);
					}
				}
				//проверка для рядов
				if(j<n-2)
				{
					if(newStarArr[i,j,0] == newStarArr[i,j+1,0] 
					   & newStarArr[i,j,0] == newStarArr[i,j+2,0] & newStarArr[i,j,3] == 0) 
					{
						kolBlokov ++;
						proverkaStroki(kolBlokov, (int)newStarArr[i,j,0], i, j, 3);
					}
				}
			}
		}

		if (kolBlokov > 0) {//если нашли взорваешиеся звезды
			return true;
		}
		return false;
	}

	/// <summary>
	/// Marks the horizontal run through (x0, y0) of type ballType with block number nomBloka and
	/// follows crossing vertical runs of the same type.
	/// </summary>
	int proverkaStroki(int nomBloka, int ballType, int x0, int y0, int lenOld){
		//копируем из proverkaStolba, и заменяем столбцы на строки
		int len = - 1;
		int kolBlokov = 0;
		int y1 = y0;
		// Walks left to the first ball of the run; the break keeps the index from going below
		// zero.
		while (newStarArr[x0, y1,0] == ballType) {
						//поиск начала блока в массиве
						y1 --;
						if(y1 < 0)
								break;
				}
		y1++;
		int yStart = y1; //начало блока
		while(newStarArr [x0, y1,0] == ballType){
			y1++;
			len++;
			if(y1 >= n)
				break;
		}
		if (len > 0) {
			y1 = yStart;
			while(newStarArr [x0, y1,0] == ballType){
				newStarArr[x0,y1, 3] = nomBloka; //присваеваем всем элементам данный номер блока
				y1++;
				if(y1 >= n)
					break;
			}
		}
		//проверяем не присоединяются ли к данному блоку другие блоки
		//кроме того что уже взорвался, или в принципе не один блок не взорвается
		//проверка идет вдоль движения и поперек масива
		if(!(lenOld < 1 && len < 1)){ //проверка нах взрыв или поперечного взрыва
			y1 = yStart;
			while(newStarArr [x0, y1,0] == ballType){
				bool isFind = false;
				if(x0+1 < n && newStarArr[x0+1,y1,0] == ballType && newStarArr[x0+1,y1,3] == 0){
					isFind = true;
					int kolBlokov1 = proverkaStolb(nomBloka, ballType, x0, y1, len);
					if(kolBlokov1 > 0)
						kolBlokov += kolBlokov1;
				}
				if(x0-1 >= 0 && !isFind && newStarArr[x0-1,y1,0] == ballType && newStarArr[x0-1,y1,3] == 0){
					int kolBlokov1 = proverkaStolb(nomBloka, ballType, x0, y1, len);
					if(kolBlokov1 > 0)
						kolBlokov += kolBlokov1;
				}
				
				y1++;
				if(y1 >= n)
					break;
			}
		}
		
		len += kolBlokov;
		return len;
	}
	
	/// <summary>
	/// Column version of proverkaStroki: marks the vertical run through (x0, y0) and follows
	/// crossing horizontal runs.
	/// </summary>
	int proverkaStolb(int nomBloka, int ballType, int x0, int y0, int lenOld){
		int len = - 1;
		int kolBlokov = 0;
		int x1 = x0;
		while (newStarArr[x1, y0,0] == ballType) {
						//поиск начала блока в массиве
						x1 --;
						if(x1 < 0)
								break;
				}
		x1++;
		int xStart = x1; //начало блока
		while(newStarArr [x1, y0,0] == ballType){
			x1++;
			len++;
			if(x1 >= n)
				break;
		}
		if (len > 0) {
			x1 = xStart;
			while(newStarArr [x1, y0,0] == ballType){
				newStarArr[x1,y0, 3] = nomBloka; //присваеваем всем элементам данный номер блока
				x1++;
				if(x1 >= n)
					break;
			}
		}
		//проверяем не присоединяются ли к данному блоку другие блоки
		//кроме того что уже взорвался, или в принципе не один блок не взорвается
		//проверка идет вдоль движения и поперек масива
		if(!(lenOld < 1 && len < 1)){ //проверка нах взрыв или поперечного взрыва
			x1 = xStart;
			while(newStarArr [x1, y0,0] == ballType){
				bool isFind = false;
				// Unlike the row version this tests against nomBloka, not 0, so cells of another
				// block can be merged into this one.
				if(y0+1 < n && newStarArr[x1,y0+1,0] == ballType && newStarArr[x1,y0+1,3] != nomBloka){
					isFind = true;
					int kolBlokov1 = proverkaStroki(nomBloka, ballType, x1, y0, len);
					if(kolBlokov1 > 0)
						kolBlokov += kolBlokov1;
				}
				if(y0-1 >= 0 && !isFind && newStarArr[x1,y0-1,0] == ballType && newStarArr[x1,y0-1,3] != nomBloka){
					int kolBlokov1 = proverkaStroki(nomBloka, ballType, x1, y0, len);
					if(kolBlokov1 > 0)
						kolBlokov += kolBlokov1;
				}
				
				x1++;
				if(x1 >= n)
					break;
			}
		}

		len += kolBlokov;
		return len;
	}
	
	/// <summary>
	/// Removes marked balls, drops the rest, spawns a fresh set above the board, adds score and
	/// schedules the next scan or the win.
	/// </summary>
	void deleteAndMove(){
		Debug.Log("deleteAndMove");
		//добавление звезд вверху массива по колоколо (постепенно сменщение)
		for (int i = 12; i < 18; i++) {
				for (int j = 6; j < 12; j++) {
						// Assumes a free tag exists; svobTag returns -1 when all 100 are in use,
						// which would fail the index.
						int freeTag = svobTag(); //определяем свободный таг
						tagArray [freeTag] = true;//занимаем свободный таг
						
						int rand = Random.Range (0, 7);
						stars [i, j, 0] = rand;
						stars [i, j, 1] = freeTag; 
						float cordX = -8.5f + j;
						
						float cordY = -8.5f + i; 
						stars [i, j, 2] = cordX;
						stars [i, j, 3] = cordY; 
						stars [i, j, 4] = 0; //координата z
						GameObject instansStar = (GameObject)Instantiate (ballPrefabs [rand], new Vector3 (cordX, cordY, 0), Quaternion.identity);
						Properties myStar = instansStar.GetComponent<Properties> ();
						myStar.myTag = freeTag; //записали тэг в массив
						newStarArr [i - 6, j - 6, 0] = rand;
						newStarArr [i - 6, j - 6, 1] = freeTag;
				}
		}
		
		kolBlokov = 0; //кол-во найденных блоков к удалению
		// Column 2 becomes the move code per cell: 1 means remove, 0 means stays, -k means falls k
		// cells.
		for (int j = 0; j < 6; j++) { //просматриваем столбцами
						
						int kolPustSimwol = 0; //отображение смещения сверху пустых звезд
						// Loops to i = 6 so the first spawn row also gets its fall, which rows
						// 7..11 copy below.
						for (int i = 0; i < 7; i++) {//просматриваем строками // 6 - для того чтобы найти базовую строчку 
								
								// Tracks the highest block number, which the scoring below treats
								// as the number of blocks in this cascade step.
								if (newStarArr [i, j, 3] > kolBlokov) {//запоминаем сколко блоков нужно удалить
										kolBlokov = (int)newStarArr [i, j, 3];
								}
					if(newStarArr [i, j, 3] != 0){ //для всех что нужно сменить место
						newStarArr [i, j, 2] = 1;
						kolPustSimwol++;
					}else if(i == 0){ //базовая строчка из вектора
						newStarArr [i, j, 2] = 0; //отобразить что строчка двигаться не будет
					}else{ 
						//ставим смещение вниз и четко определяем до какого потом его сменить - проверяем
						int kolSmeshen = 0;
						// The fall of a cell equals the count of removed cells below it in its
						// column, e.g. removals in rows 0 and 2 drop row 3 by 2.
						for(int z=0; z<i; z ++){
							if(newStarArr[z, j, 3] != 0){
								kolSmeshen ++;
							}
						}
						newStarArr [i, j, 2] = -kolSmeshen; //считываем до какого можно сградвинуть
					}
				}
		}
		// Every spawned ball in a column falls as far as the first one, keeping the stack
		// gap-free.
		for (int j = 0; j < 6; j++) {
			for (int i = 7; i < 12; i++) {
				//все строчки выше базовой сделать с таким же смещением
				newStarArr [i, j, 2] = newStarArr [6, j, 2];
			}
		}
		//запись задвигаемых звезд в массив
		int abolutLen = 0; //минимальное смещение
		//area for kol + for Vector3 stars for blocks
		for (int i = 0; i < 10; i ++){
			kolStarInBlock [i,0] = 0; 
			kolStarInBlock [i,1] = 0; 
			kolStarInBlock [i,2] = 0; 
			kolStarInBlock [i,3] = 0; 
		}
		for (int i = 0; i < 12; i++) {
			for (int j = 0; j < 6; j++) {
				if(newStarArr [i, j, 2] == 1) {
					//если смещение 1 - то удаляем звезды и добавляем в кол-во, и вписываем в кол очков 
					GameObject instansStar = getBallByTag((int)newStarArr [i, j, 1]);
					Properties prop = instansStar.GetComponent<Properties>();
					if(prop.bonus){ //если бонусные шары удаляются то отменяем это событие
						Debug.Log("pered CancelInvoke destroyBonus");
						currBonusTag = -13;
						currBonusType = -13;
						CancelInvoke ("destroyBonus");
						Debug.Log("!!!!!!!CancelInvoke destroyBonus");
					}
					Vector3 instansStarVector = instansStar.transform.position;
					iTween.RotateBy(instansStar, new Vector3(0, 3, 0), 0.3f);
					// The spin takes 0.3 s and the object is destroyed when it ends; its tag is
					// freed at once for the next spawn.
					Destroy (instansStar, 0.3f);
					tagArray [(int)newStarArr [i, j, 1]] = false; //отобразить, что место свободно
					Instantiate (particleVzriv, instansStarVector, Quaternion.identity);
					kolStarInBlock[(int)newStarArr [i, j, 3], 0] ++;
					kolStarInBlock[(int)newStarArr [i, j, 3], 1] += stars [i + 6, j + 6, 2];
					kolStarInBlock[(int)newStarArr [i, j, 3], 2] += stars [i + 6, j + 6, 3];
				} else if (newStarArr [i, j, 2] != 0) {
					//если смешение не равно нулю - то собираем смещение
					GameObject instansStar = getBallByTag((int)newStarArr [i, j, 1]);
					int tekLen = (int)newStarArr [i, j, 2];
					if (tekLen < abolutLen) { //находим минимальное смещение
						abolutLen = tekLen;
					}
					// Cells are processed from row 0 upward, so a falling ball's target is already
					// vacated or removed.
					stars [i + 6 + tekLen, j + 6, 0] = newStarArr[i, j, 0];
					stars [i + 6 + tekLen, j + 6, 1] = newStarArr[i, j, 1];
					// Falls take 0.2 s per cell and start after 0.6 s so explosions play first.
					float time = -0.2f * tekLen;
					if(!isTimeOut) {
						iTween.MoveTo(instansStar, iTween.Hash("position", new Vector3(stars [i + 6 + tekLen, j + 6, 2], stars [i + 6 + tekLen, j + 6, 3], 0), 
					                                  "time", time, "delay", 0.6f, "easeType","easeOutExpo"));
					}
					//переносим звезду в новое место
					newStarArr[i + tekLen, j, 0] = newStarArr[i, j, 0];
					newStarArr[i + tekLen, j, 1] = newStarArr[i, j, 1];
					// -1 marks the old cell as moved so the clean-up below skips it.
					newStarArr[i, j, 1] = -1;
				}
			}
		}

		for (int i = 0; i < 10; i++) {
			// Block size selects the points, e.g. a 5-ball block scores 20, or 24 when the step
			// had more than one block.
			int scoreBlockT = scoreBlock [(int)kolStarInBlock[i, 0]];
			kolStarInBlock[i, 3] = scoreBlockT;
			if (scoreBlockT > 0) {
								if(this.kolBlokov > 1){
									score += (scoreBlockT * 1.2f); //очки за определенную звезду
									tempScore += (scoreBlockT * 1.2f);
								}else{
									score += scoreBlockT; //очки за определенную звезду
									tempScore += scoreBlockT;
								}
				if(tempScore > levelScore){
					tempScore = levelScore;
				}
			}
		}
		//удаляем сборища отсмещения
		for (int i = 6; i < 12; i++) {
						for (int j = 0; j < 6; j++) {
								if (newStarArr [i, j, 1] != -1) {
									GameObject instansStar = getBallByTag((int)newStarArr [i, j, 1]);
									Destroy (instansStar);
										tagArray [(int)newStarArr [i, j, 1]] = false;
								}
						}
				}
		if(score >= levelScore){
				// Waits for the longest fall, 0.25 s per cell plus 0.6 s, e.g. a 3-cell drop waits
				// 1.35 s.
				Invoke ("gameWin", ((-0.25f) * abolutLen)+0.6f);
		}else if(!isTimeOut){
				Invoke ("scanArrayAndResult", ((-0.25f) * abolutLen)+0.6f); //запускаем сканирование, можно вызвать метод с параметрами
		}
	}

	/// <summary>
	/// Lowest unused ball tag from 0..99, or -1 when none is left.
	/// </summary>
	int svobTag(){
		for (int i = 0; i < 100; i++)
						if (!tagArray [i]) {
								return i;
						} 
		return -1; //нет свободных места
	}

	/// <summary>
	/// Returns true if one slide could give a three-in-a-line; used to end the game when no move is
	/// left.
	/// </summary>
	bool hodIs () { //проверяет если ли возможность хода
		for (int i = 0; i < 6; i++) { //проверка строчек
						for (int j = 0; j < 4; j++) { //смотрим себя и три впереди
								// A pair at j, j+1 is completed by the same type anywhere in
								// column j+2, which a vertical slide can bring in.
								if (newStarArr [i, j, 0] == newStarArr [i, j + 1, 0]) { //если 2 ячейка слева такая же
										if (provStolb(j + 2, (int)newStarArr [i, j + 1, 0])) { //проверяем столб с 3 ячейкой на наличие такого же тэга
												return true;
										}
								} else if (newStarArr [i, j, 0] == newStarArr [i, j + 2, 0]) { //если 3 ячейка слева такая же
										if (provStolb(j + 1, (int)newStarArr [i, j + 2, 0])) { //проверяем столб 2 ячейкой на наличие такого же тэга
												return true;
										}
								}

						}
				}
		for (int i = 0; i < 6; i++) { //проверка столбчиков
						for (int j = 0; j < 4; j++) { //смотрим себя и три впереди
								if (newStarArr [j, i, 0] == newStarArr [j + 1, i, 0]) { //если 2 ячейка слева такая же
										if (provStroki(j + 2, (int)newStarArr [j + 1, i, 0])) { //проверяем столб с 3 ячейкой на наличие такого же тэга
												return true;
										}
								} else if (newStarArr [j, i, 0] == newStarArr [j + 2, i, 0]) { //если 3 ячейка слева такая же
										if (provStroki(j+1, (int)newStarArr [j + 2, i, 0])) { //проверяем столб 2 ячейкой на наличие такого же тэга
												return true;
										}
								}
								
						}
				}
		//проверка ячеек по краям массива
		for (int i = 0; i < 6; i++) { //строки
			if((newStarArr [i, 0, 0] == newStarArr [i, 1, 0] 
			    && newStarArr [i, 0, 0] == newStarArr [i, 5, 0])
			   || (newStarArr [i, 0, 0] == newStarArr [i, 4, 0] 
			    && newStarArr [i, 0, 0] == newStarArr [i, 5, 0]))
						return true;
		}
		for (int i = 0; i < 6; i++) { //столбцы
			if((newStarArr [0, i, 0] == newStarArr [1, i, 0] 
			    && newStarArr [0, i, 0] == newStarArr [5, i, 0])
			   || (newStarArr [0, i, 0] == newStarArr [4, i, 0] 
			    && newStarArr [0, i, 0] == newStarArr [5, i, 0]))
				return true;
		}
		return false;
	}

	/// <summary>
	/// True if the type occurs anywhere in the given column.
	/// </summary>
	bool provStolb (int nomStolb, int ballType) { //подставляем ячейку и ищем такой же
				for (int i = 0; i < 6; i++) { //просматриваем строки
						if(newStarArr[i, nomStolb, 0] == ballType)
							return true;
				}
		return false;	
		}

	bool provStroki (int nomStr, int ballType) { //подставляем строчку и ищем такой же
		for (int j = 0; j < 6; j++) { //просматриваем строки
			if(newStarArr[nomStr, j, 0] == ballType)
				return true;
		}
		return false;	
	}

	/// <summary>
	/// Called every second; a ball becomes a bonus for 15 s unless it is removed first.
	/// </summary>
	void counterBonusStar(){
		counter++;
		// A bonus is never picked during a scan so marked cells are not changed while they are
		// cleared.
		if (counter >= bonusInterval && !isScanOrDel) { //если сканирование не в данный момент
			counter = 0;
			int randRow = 6 + Random.Range(0, 6);
			int randCol = 6 + Random.Range(0, 6);
			GameObject instansStar = getBallByTag((int)stars[randRow, randCol, 1]);
			if(instansStar != null){
				Properties prop = instansStar.GetComponent<Properties>();
				prop.bonus = true;
				currBonusTag = (int)stars[randRow, randCol, 1]; //определяем данные для автоуничтожения шара
				currBonusType = (int)stars[randRow, randCol, 0];
				Invoke("destroyBonus", 15);

			}
		}

	}

	/// <summary>
	/// Ends a bonus after its timer; it does nothing if deleteAndMove already cleared the bonus
	/// fields.
	/// </summary>
	void destroyBonus(){
		if(!isGameOver && !isTimeOut && !isGameWin && currBonusTag != -13 && currBonusType != -13){
			//если еще нет сплошных шариков и время не истекло то можно убирать бонусные звезды
			GameObject instansStar = getBallByTag(currBonusTag);
			if(instansStar != null){
				Properties prop = instansStar.GetComponent<Properties>(); //находим шар по тэгу
				prop.bonus = false; //отменяем бонус
				currBonusTag = -13; //устанавливаем параметры
				currBonusType = -13;
			}
		}
	}
	
	/// <summary>
	/// Skipped when time ran out while the last cascade was waiting.
	/// </summary>
	void gameWin(){
		if (!isTimeOut) { //аннигилируем сборища шаров при победе такое бывает
			Debug.Log ("gameWin");
			CancelInvoke ("counterBonusStar");
			isGameWin = true;
			labResult.text = "You win!!!";
			otobrMaxScore();
			resultPanel.alpha = 1; //расчет очков
			//добовление монет в базу данных
			playerProperties.myProp.kolMonet += kolCoinsForWin;
			Save.SaveInt(settings.keyKolCoins, playerProperties.myProp.kolMonet);//записываем в базу
			settings.updateKeychainCoins();
			playerProperties.myProp.radost += kolRadostForWin;
				
				for (int i1 = 6; i1 < 12; i1++) {
						for (int j1 = 6; j1 < 12; j1++) {
								GameObject instansStar = getBallByTag((int)stars [i1, j1, 1]);
								Vector3 instansStarVector = instansStar.transform.position;
								GameObject particleVzriv1 = (GameObject)Instantiate (particleVzriv, instansStarVector, Quaternion.identity);
								particleVzriv1.particleSystem.startDelay = 0;
								iTween.Stop(instansStar);
								Destroy (instansStar);
						}
				}
		}
	}

	/// <summary>
	/// Saves the score as the new record if it is higher, then shows the stored record.
	/// </summary>
	void otobrMaxScore(){
		if (score > Load.LoadInt(settings.keyMaxScorePuzzle)) {
						Save.SaveInt(settings.keyMaxScorePuzzle, (int)score);
				}
		labMaxScore.text = "Max score: " + Load.LoadInt(settings.keyMaxScorePuzzle);
	}

	void vklTimeOut(){ //если время истекло // отключить по ходу игры
		CancelInvoke ("counterBonusStar");
		CancelInvoke ("scanArrayAndResult");
		labResult.text = "Time is up!";
		otobrMaxScore();
		resultPanel.alpha = 1;
		animateBalls ();
		deleteBalls ();
	}

	void vklGameOver(){ //если нет ходов
		CancelInvoke ("counterBonusStar");
		labResult.text = "No more moves";
		otobrMaxScore();
		resultPanel.alpha = 1;
		animateBalls ();
		deleteBalls ();
	}

	/// <summary>
	/// Throws each board ball toward its screen quarter by 5..8 units, then removes all after 0.7
	/// s.
	/// </summary>
	void animateBalls(){ //при проигрыше
		for(int i=6; i<12; i++){
			for(int j=6; j<12; j++){
				//находим шар по тагу
				float x2, y2;
				GameObject instansStar = getBallByTag((int)stars[i, j, 1]);
				if(i>8){
					y2 = instansStar.transform.position.y + Random.Range(5, 9);
				}else{
					y2 = instansStar.transform.position.y - Random.Range(5, 9);
				}
				if(j>8){
					x2 = instansStar.transform.position.x + Random.Range(5, 9);
				}else{
					x2 = instansStar.transform.position.x - Random.Range(5, 9);
				}
				float timeAnimate = Random.Range (0.2f, 0.7f);
				iTween.Stop(instansStar);
				iTween.MoveTo(instansStar, iTween.Hash("position", new Vector3(x2, y2 , 0), 
				                                       "time", timeAnimate, "delay", 0f, "easeType","easeOutCirc"));
			}
		}
		Invoke ("delMyBalls", 0.7f);
	}

	void delMyBalls(){
		for(int i=6; i<12; i++){
			for(int j=6; j<12; j++){
				//находим шар по тагу
				GameObject instansStar = getBallByTag((int)stars[i, j, 1]);
				iTween.Stop(instansStar);
				Destroy(instansStar);
			}
		}
	}

	/// <summary>
	/// Removes drag copies, which carry tags of 100 and up.
	/// </summary>
	void deleteBalls(){ //удаляет все шары которые упали вне ожидания
		GameObject[] balls = GameObject.FindGameObjectsWithTag("tagBall");
		foreach(GameObject ball in balls){
			Properties prop = ball.GetComponent<Properties>();
			if(prop.myTag >= 100){
				Destroy(ball);
			}
		}
	}
}
