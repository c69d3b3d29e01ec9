using System.Collections.Generic;
using UnityEngine;
using melmero.config.dre;



namespace BookGame
{
    public class ExamPanel
    {
        public UILabel labelStar;
        public GameObject btnBack;
        public UIGrid gridExam;

        public GameObject prefabExamCell;

        public GameObject windowResult;
        public GameObject go100;
        public GameObject goCrown;
        public UISprite spriteHead;
        public UISprite spriteStar;
        public UISprite spriteBorder1;
        public UISprite spriteBorder2;
        public UISprite spriteScore1;
        public UISprite spriteScore2;
        public UILabel labelBook;
        public GameObject btnResultBack;

        public static ExamPanel instance;
        public void showPanel(bool todo)
        {
            windowResult.CustomSetActive(false);
        }

        public void reqExam()
        {
            stopQueryExam();
            int nPageCount = 20;
            if (DataManager.Instance.getNrtTestBook() != null)
            {
                nPageCount = DataManager.Instance.getNrtTestBook().NPageCount;
            }
            NetWorkManager.Instance.reqTestNrtPaper(DataManager.Instance.getNrtBookID(), nPageCount,OnReqExamSuccess);
        }

        void OnReqExamSuccess(object ret)
        {
            string[] answer = (string[])ret;
            int levelID = DataManager.Instance.getNrtTestLevel();
            List<NrtLevel> listLevel= ConfigManager.Instance.getNrtLevelTable().GetAll();
            for (int j = 0; j < listLevel.Count; j++)
            {
                if (listLevel[j].Nrt_id == levelID)
                    levelID = listLevel[j].Level_id;
            }
            for (int i = 0; i < 10; i++)
            {
                GameObject obj = NGUITools.AddChild(gridExam.gameObject, prefabExamCell);
                ExamCell cell = obj.GetComponent<ExamCell>();
                cell.init(i, answer[i * 2], answer[i * 2 + 1],levelID);
            }
            gridExam.Reposition();
            gridExam.gameObject.SetActive(false);
            gridExam.gameObject.SetActive(true);
        }

        public void startExam(int times)
        {
            windowResult.CustomSetActive(false);
            for (int i = 0; i < gridExam.transform.childCount; ++i)
            {
                ExamCell cell = gridExam.transform.GetChild(i).gameObject.GetComponent<ExamCell>();
                cell.timeOver = false;
                cell.init(i);
                cell.timeStart(times * 1000);
            }
        }

        public void showResult(int times)
        {

            int rigntCount = 0;
            for (int i = 0; i < gridExam.transform.childCount; ++i)
            {
                ExamCell cell = gridExam.transform.GetChild(i).gameObject.GetComponent<ExamCell>();
                if (cell.rightAnswer)
                {
                    rigntCount++;
                }

            }
            string str = CtrlManager.Instance.getExamReport() + "";
            labelStar.text = "您当前的星星数量为 #" + str;
            //赋值
            int iLevelID = DataManager.Instance.getNrtTestLevel();
            List<NrtLevel> listLevel = ConfigManager.Instance.getNrtLevelTable().GetAll();
            for (int j = 0; j < listLevel.Count; j++)
            {
                if(listLevel[j].Nrt_id == iLevelID)
                    iLevelID = listLevel[j].Level_id;
            }
            int nResult = DataManager.Instance.checkResultLevel(iLevelID, times, rigntCount);
            spriteHead.spriteName = DataManager.Instance.getConfigLevelHead(iLevelID);
            if (nResult == 0)
            {
                //粗  0 倒退一个等级
                spriteStar.spriteName = "0";
                go100.CustomSetActive(false);
                goCrown.CustomSetActive(false);
                spriteBorder1.spriteName = "16";
                spriteBorder1.MakePixelPerfect();
                spriteBorder2.spriteName = "28";
                spriteBorder2.MakePixelPerfect();
                spriteScore1.spriteName = rigntCount.ToString();
                spriteScore2.spriteName = times.ToString();
                labelBook.text = "";
            }
            else if (nResult == 1)
            {
                //中  1 保持原样你直接升级
                if (rigntCount == 0)
                {
                    spriteStar.spriteName = "0";
                }
                else if (rigntCount == 1)
                {
                    spriteStar.spriteName = "1";
                }
                else if (rigntCount == 2)
                {
                    spriteStar.spriteName = "2";
                }

                else if (rigntCount == 3)
                {
                    spriteStar.spriteName = "3";
                }

                else
                {
                    spriteStar.spriteName = "4";
                }
                go100.CustomSetActive(false);
                goCrown.CustomSetActive(false);
                spriteBorder1.spriteName = "16";
                spriteBorder1.MakePixelPerfect();
                spriteBorder2.spriteName = "28";
                spriteBorder2.MakePixelPerfect();
                spriteScore1.spriteName = rigntCount.ToString();
                spriteScore2.spriteName = times.ToString();
                labelBook.text = "";
            }
            else
            {
                //好
                if (rigntCount == 0)
                {
                    spriteStar.spriteName = "0";
                }
                else if (rigntCount == 1)
                {
                    spriteStar.spriteName = "1";
                }
                else if (rigntCount == 2)
                {
                    spriteStar.spriteName = "2";
                }

                else if (rigntCount == 3)
                {
                    spriteStar.spriteName = "3";
                }

                else
                {
                    spriteStar.spriteName = "4";
                }
                if (times <= 30)
                {
                    go100.CustomSetActive(true);
                    goCrown.CustomSetActive(false);
                    spriteBorder1.spriteName = "15";
                    spriteBorder1.MakePixelPerfect();
                    spriteBorder2.spriteName = "27";
                    spriteBorder2.MakePixelPerfect();
                    spriteScore2.spriteName = times.ToString();
                }
                else
                {
                    go100.CustomSetActive(false);
                    goCrown.CustomSetActive(false);
                    spriteBorder1.spriteName = "16";
                    spriteBorder1.MakePixelPerfect();
                    spriteBorder2.spriteName = "28";
                    spriteBorder2.MakePixelPerfect();
                    spriteScore2.spriteName = times.ToString();
                }

                spriteScore1.spriteName = rigntCount.ToString();

                if (nResult == 2)
                {
                    //绿皇冠
                    labelBook.text = "";
                    UITweener[] aniGroup = spriteHead.GetComponents<UITweener>();
                    for (int i = 0; i < aniGroup.Length; ++i)
                    {
                        aniGroup[i].enabled = true;
                        aniGroup[i].PlayForward();
                        
                    }

                }
                else if (nResult == 3)
                {
                    //金皇冠
                    labelBook.text = "晋级为王者！";
                    goCrown.CustomSetActive(true);
                    spriteBorder1.color = new Color(1, 1, 1, 0);
                    spriteBorder2.color = new Color(1, 1, 1, 0);
                    UITweener[] aniGroup = spriteHead.GetComponents<UITweener>();
                    for (int i = 0; i < aniGroup.Length; ++i)
                    {
                        aniGroup[i].enabled = true;
                        aniGroup[i].PlayForward();
                    }
                }
            }

            gridExam.transform.GetChild(gridExam.transform.childCount - 1).GetComponent<ExamCell>().lockTime = true;

            windowResult.CustomSetActive(true);
            UITweener[] param = windowResult.GetComponents<UITweener>();
            for (int i = 0; i < param.Length; ++i)
            {
                param[i].enabled = true;
                param[i].PlayForward();
            }

        }

        public void startQueryExam()
        {
            NetWorkManager.Instance.startQueryExam();
        }

        public void stopQueryExam()
        {
            NetWorkManager.Instance.stopQueryExam();
        }
    }
}
