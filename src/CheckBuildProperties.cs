/*
 * Shows or hides its own GameObject at Start according to one chosen feature switch. Trophies
 * reads BuildProperties.Instance, while the other two options read ProjectSettings.I, so the
 * object each option reads must already exist when Start runs.
 */
using UnityEngine;

public class CheckBuildProperties : MonoBehaviour
{
    public PropertiesTypeEnum PropertiesType;

    public enum PropertiesTypeEnum
    {
        Trophies,
        ExstrasPanel,
        BonuseLevels
    }

    private void Start()
    {
        switch (PropertiesType)
        {
            case PropertiesTypeEnum.Trophies:
                gameObject.SetActive(BuildProperties.Instance.NeedTrophies);
                break;
            case PropertiesTypeEnum.ExstrasPanel:
                gameObject.SetActive(TimeManagerEngine.ProjectSettings.I.IsExstrasEnabled);
                break;
            case PropertiesTypeEnum.BonuseLevels:
                gameObject.SetActive(TimeManagerEngine.ProjectSettings.I.IsBonuseLevelsEnabled);
                break;
        }
    }
}
