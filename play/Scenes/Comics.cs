// The comics scenes Comics1..Comics6, wired as the inspector would:
// - Every comic is a row of panels that its ComicsController opens in turn. A panel is an Animator
//   with an IsOpened bool (Closed -> Open -> Opened, Opened -> Close -> Closed); the first panel is
//   open when the scene starts. OpenPanel turns tk2d input off, so Next takes no clicks while a
//   panel opens. The panel's AnimatorEvents report the start and end of its opening and closing
//   (animation events); the end of the opening calls ClosePanel on the previous panel, which is
//   already shut, so that the controller gives input back. m_OnComicsFinished calls ChangeScene.
// - Strip comics (Comics1, 3, 5) have the TimeManagerEngine.ComicsManager: it fades in, shows the
//   bottom panel and scrolls its strip (panelsHolder); its window manager is there for its
//   no-profile case. Next calls ChangeComics; the start of a panel's opening calls the manager's
//   OnButton_Next, which scrolls the strip to that panel. Next on the last panel finishes the
//   controller, and ChangeScene picks MetaMap or Game_temp.
// - Page comics (Comics2, 4, 6) have the global ComicsManager: every panel is a ComicsList page
//   whose captions are Animators with Show and Hide triggers. Next calls OnBtnNextClick (the next
//   caption, or the next page), Skip calls OnBtnSkipClick. The first caption of each later page
//   reports the start of its showing (AnimatorEvents) to ChangeComics, so the controller turns the
//   page. After the last caption, or on Skip, the manager picks MetaMap or Game_temp.
using TimeManagerEngine;
using UnityEngine;
using UnityEngine.Events;

namespace Play
{
    public static class ComicsScene
    {
        public static void Create(int n)
        {
            Globals.Ensure();
            Globals.Camera();
            Build.Go("tk2dUIManager").AddComponent<tk2dUIManager>();
            GameObject root = Build.Go("Comics");
            ComicsController controller = root.AddComponent<ComicsController>();
            Build.Sprite("Background", root.transform, "bg_comics");
            UnityEvent finished = new UnityEvent();
            finished.AddPersistentListener(controller, "ChangeScene");
            Build.Set(controller, "m_OnComicsFinished", finished);
            Build.Set(controller, "m_ComicsObjects", n % 2 == 1 ? Strip(n, root, controller) : Pages(n, root, controller));
        }

        private static Animator[] Strip(int n, GameObject root, ComicsController controller)
        {
            TimeManagerEngine.ComicsManager manager = root.AddComponent<TimeManagerEngine.ComicsManager>();
            GameObject holder = Build.Go("Strip", root.transform);
            GameObject[] panels = new GameObject[3];
            Animator[] animators = new Animator[3];
            for (int i = 0; i < panels.Length; i++)
            {
                panels[i] = Build.Sprite("Panel" + (i + 1), holder.transform, "comics" + n + "_panel" + (i + 1), i * 1600, 0, i == 0).gameObject;
                animators[i] = Panel(panels[i], controller, i > 0 ? animators[i - 1] : null, manager, "OnButton_Next");
            }
            GameObject bottom = Build.Go("BottomPanel", root.transform, 0, -330);
            Build.Anim(bottom, "bottom_panel_show", 0.5f, "bottom_panel_hide", 0.5f);
            Build.Button("Next", bottom.transform, controller, "ChangeComics", 500, 0, "comics_btn_next");
            Build.Set(manager, "windowManager", Build.Go("Windows", root.transform).AddComponent<wqWindowManager>());
            Build.Set(manager, "bottomPanelAnim", bottom.GetComponent<Animation>());
            Build.Set(manager, "shadowScene", Build.Sprite("Shadow", root.transform, "black", 0, 0, false));
            Build.Set(manager, "panelsHolder", holder);
            Build.Set(manager, "panels", panels);
            Build.Set(manager, "lastTextMesh", Build.Label("End", panels[2].transform, "comics_txt_end", 0, -200));
            return animators;
        }

        private static Animator[] Pages(int n, GameObject root, ComicsController controller)
        {
            global::ComicsManager manager = root.AddComponent<global::ComicsManager>();
            manager.ComicsID = n;
            manager.ComicsLists = new ComicsList[2];
            Animator[] animators = new Animator[2];
            for (int p = 0; p < 2; p++)
            {
                GameObject page = Build.Sprite("Page" + (p + 1), root.transform, "comics" + n + "_page" + (p + 1), 0, 0, p == 0).gameObject;
                animators[p] = Panel(page, controller, p > 0 ? animators[p - 1] : null, null, null);
                ComicsList list = page.AddComponent<ComicsList>();
                list.DescriptionText = new Animator[2];
                for (int c = 0; c < 2; c++)
                {
                    GameObject caption = Build.Label("Caption" + (c + 1), page.transform, "comics_txt_" + n + "_" + (p + 1) + "_" + (c + 1), 0, 250 - c * 120).gameObject;
                    Animator text = caption.AddComponent<Animator>();
                    bool shown = p == 0 && c == 0;
                    text.AddState(shown ? "Shown" : "Hidden", 0);
                    text.AddState(shown ? "Hidden" : "Shown", 0);
                    text.AddState("Show", 0.5f, false, "Shown");
                    text.AddState("Hide", 0.5f, false, "Hidden");
                    text.AddTransition(null, "Show", "Show");
                    text.AddTransition(null, "Hide", "Hide");
                    if (p > 0 && c == 0)
                    {
                        text.AddEvent("Show", 0f, "PanelStartOpenEvent");
                        Events(caption)[0].AddPersistentListener(controller, "ChangeComics");
                    }
                    list.DescriptionText[c] = text;
                }
                manager.ComicsLists[p] = list;
            }
            Build.Button("Next", root.transform, manager, "OnBtnNextClick", 500, -330, "comics_btn_next");
            Build.Button("Skip", root.transform, manager, "OnBtnSkipClick", -500, -330, "comics_btn_skip");
            return animators;
        }

        // A panel the controller opens and closes; the start of its opening may also call onOpen.
        private static Animator Panel(GameObject go, ComicsController controller, Animator previous, Component onOpen, string onOpenMethod)
        {
            Animator animator = go.AddComponent<Animator>();
            bool first = previous == null;
            animator.AddState(first ? "Opened" : "Closed", 0);
            animator.AddState(first ? "Closed" : "Opened", 0);
            animator.AddState("Open", 1f, false, "Opened");
            animator.AddState("Close", 0.5f, false, "Closed");
            animator.AddEvent("Open", 0f, "PanelStartOpenEvent");
            animator.AddEvent("Open", 1f, "PanelEndOpenEvent");
            animator.AddEvent("Close", 0f, "PanelStartCloseEvent");
            animator.AddEvent("Close", 0.5f, "PanelEndCloseEvent");
            animator.AddTransition("Closed", "Open", null, "IsOpened", true);
            animator.AddTransition("Open", "Close", null, "IsOpened", false);
            animator.AddTransition("Opened", "Close", null, "IsOpened", false);
            animator.SetBool("IsOpened", first);
            UnityEvent[] events = Events(go);
            if (first) return animator;
            if (onOpen != null) events[0].AddPersistentListener(onOpen, onOpenMethod);
            events[1].AddPersistentListener(controller, "ClosePanel", previous);
            return animator;
        }

        // AnimatorEvents with its four events: start and end of opening, start and end of closing.
        private static UnityEvent[] Events(GameObject go)
        {
            AnimatorEvents animatorEvents = go.AddComponent<AnimatorEvents>();
            string[] names = { "m_OnStartOpen", "m_OnEndOpen", "m_OnStartClose", "m_OnEndClose" };
            UnityEvent[] events = new UnityEvent[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                events[i] = new UnityEvent();
                Build.Set(animatorEvents, names[i], events[i]);
            }
            return events;
        }
    }
}
