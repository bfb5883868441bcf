using UnityEngine;
using System.Collections;

public class MenuController : MonoBehaviour {	
	public GUISkin m_skin = null;			//skin for gui
	
	//purpose: handle GUI screens in full 2d and 3d games
	//usage: drag and drop into your games main GUI camera
	//		 modify options as you see fit
	
	
	float m_fSavedTimeScale = 0f;
	bool m_bGamePlayPaused = false;
	private static MenuController s_Instance = null;		
	
	MenuBase m_currentPage = null;			//current visible page
	
	//list of available pages to show
	TitleMenu m_titleMenu = new TitleMenu();
	MainMenu m_mainMenu = new MainMenu();
	PauseMenu m_pauseMenu = new PauseMenu();
	OptionsMenu m_optionsMenu = new OptionsMenu();
	CreditsMenu m_creditsMenu = new CreditsMenu();
	LevelSelectMenu m_LevelSelectMenu = new LevelSelectMenu();
	
	//menu stack
	ArrayList m_aMenuStack = new ArrayList();		//list of screens currently opened, the back button navigates to the last screen in the list
	
	static bool m_bMenusAllowed = false;
	
	public static MenuController instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(MenuController)) as MenuController;
			}
			return s_Instance;
		}
	}
	
	class MenuBase
	{
		protected MenuController m_MenuController;
		
		public enum PageState
		{
			e_Intro,
			e_Idle,
			e_outtro
		}
		
		public PageState m_ePageSate;
		
		public void setController(MenuController _MenuController)
		{
			m_MenuController = _MenuController;
		}
	
		//start when Ready
		public void start()
		{
			m_ePageSate = PageState.e_Intro;
		}
		
		public void LateUpdate()
		{
		}
		
		public virtual void BeginMenuPage()
		{
			int width = 200;
			int height = 200;
			
			GUILayout.BeginArea(new Rect((Screen.width - width) / 2, (Screen.height - height) / 2, width, height));
		}
		
		public virtual void OnGUI()
		{
			//must be overriden in the inheriting menu classes
			GUILayout.Label("Menu not implemented");
			if(GUILayout.Button("Back"))
			{
				m_MenuController.PopMenu();
			}
		}
		
		public virtual void EndMenuPage()
		{
			GUILayout.EndArea();
		}
	}
	
	class TitleMenu : MenuBase
	{
		public override void OnGUI()
		{
			if(GUILayout.Button("Start"))
			{
				m_MenuController.PushMenu(m_MenuController.m_mainMenu);
			}
		}
	}
	
	class MainMenu : MenuBase
	{
		public override void OnGUI()
		{
			if(GUILayout.Button("New Game"))
			{
				GameSystem.LoadLevel("Example");
			}
			if(GUILayout.Button("Level Select"))
			{
				m_MenuController.PushMenu(m_MenuController.m_LevelSelectMenu);
			}
			if(GUILayout.Button("Options"))
			{
				m_MenuController.PushMenu(m_MenuController.m_optionsMenu);
			}
			if(GUILayout.Button("Credits"))
			{
				m_MenuController.PushMenu(m_MenuController.m_creditsMenu);
			}

		}
	}
	
	class LevelSelectMenu : MenuBase
	{
		public override void OnGUI()
		{
			if(GUILayout.Button("Example"))
			{
				GameSystem.LoadLevel("Example");
			}
			if(GUILayout.Button("Level_Test"))
			{
				GameSystem.LoadLevel("Level_Test");
			}
			if(GUILayout.Button("Back"))
			{
				m_MenuController.PopMenu();
			}

		}
	}
	
	class PauseMenu : MenuBase
	{
		public override void OnGUI()
		{
			if(GUILayout.Button("Resume"))
			{
				m_MenuController.PopMenu();
			}
			if(GUILayout.Button("Options"))
			{
				m_MenuController.PushMenu(m_MenuController.m_optionsMenu);
				
			}
			if(GUILayout.Button("Quit"))
			{
				GameSystem.LoadLevel("FrontEnd");
			}
		}
	}
	
	class OptionsMenu : MenuBase
	{
		
	}
	
	class CreditsMenu : MenuBase
	{
		//very simple screen, usually used if you have a scrolling or static credits list
	}
	
	// Use this for initialization
	void Start () {
		
		Time.timeScale = 1;
		m_bGamePlayPaused = false;
	}
	
	public  void vSetupFrontEnd()
	{
		setMenusAllowed(false);
		PushMenu(m_titleMenu);
	}
	
	public void vSetupInGame()
	{
		setMenusAllowed(true);
	}
	
	public static void setMenusAllowed(bool bAllowed)
	{
		m_bMenusAllowed = bAllowed;
	}
	
	public bool getMenusAllowed()
	{
		
		return m_bMenusAllowed;
	}
	
	public bool bGamePlayPaused()
	{
		return m_bGamePlayPaused;
	}
	
	void PopMenu()
	{	
		m_currentPage = null;
		
		if (m_aMenuStack.Count > 0)
			m_aMenuStack.RemoveAt(m_aMenuStack.Count-1);
		
		if (m_aMenuStack.Count > 0)
		{
			m_currentPage = (MenuBase)m_aMenuStack[m_aMenuStack.Count-1];
		}
	}
	
	void PushMenu(MenuBase newMenu)
	{
		m_aMenuStack.Add(newMenu);
		m_currentPage = newMenu;
		m_currentPage.setController(this);
	}
	
	void LateUpdate () {
	}
	
	void OnGUI () {
		//draw GUI
		
		if (m_currentPage != null)
		{		
			MenuBase page = m_currentPage;
			m_currentPage.BeginMenuPage();
			
			m_currentPage.OnGUI();
			
			page.EndMenuPage();
		}
	}
	
	void PauseGame()
	{
		m_bGamePlayPaused = true;
		GameSystem.PauseGame(true);
	}
	
	void UnPauseGame()
	{
		m_bGamePlayPaused = false;
		GameSystem.PauseGame(false);
	}
}
