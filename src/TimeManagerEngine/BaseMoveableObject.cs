/*
 * Walks a game object along a path of points, frame by frame, turning its model to face each
 * stretch and playing clips on its Animator. GetPathToPoint asks the PathGraph for a route and
 * swaps the first graph point for the object's current position. StartRunToObject stops any move
 * in progress and starts RunToObject, which follows a copy of the path, deals with portal,
 * cableway and fern points on the way, and then calls the callback. The coroutine shares the
 * isRunPaused and isRunContinued flags with SetPause, ContinueRunAnimation and
 * CheckObstacleRemoved. PlayAnimation runs virtual hooks in order, so subclasses can choose the
 * clip name, the objects shown, the speed and the sound.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Linq;

namespace TimeManagerEngine
{
    public class BaseMoveableObject: BaseObject
    {
        #region Object Fields

        [Header("BaseMoveableObject Fields")] public Transform modelTransfrom;
        public GameObject modelShadow;
        public Animator animator;

        #endregion

        #region Service

        /// <summary>
        /// Offset added to every path point position so that walkers sit at z = 200. Sleepyhead and
        /// Troll add it as well to line up with the same layer.
        /// </summary>
        public static readonly Vector3 WorkersLayer = new Vector3(0.0f, 0.0f, 200.0f);

        protected static readonly float RunSpeed = 500f;
        
        protected static readonly float DefaultAnimatorSpeed = 1.75f;

        /// <summary>
        /// Speed in units per second of game time. Units scale 500 by the movement boost
        /// coefficient, Gremlins move at 250, and Chest and all other types move at 500.
        /// </summary>
        protected float curRunSpeed
        {
            get
            {
                if (this is Unit)
                    return RunSpeed * wqLocalSingletonBehaviour<BoostsManager>.I.MovementSpeedCoeff;
                else if (this is Chest)
                    return RunSpeed;
                else if (this is Gremlin)
                    return RunSpeed*0.5f;

                return RunSpeed;
            }
        }


        /// <summary>
        /// Kept so that a new run can stop the previous coroutine before it starts another.
        /// </summary>
        protected IEnumerator curRunCoroutine;
        public BaseObject target;
        protected PathInfo curPath = new PathInfo();

        /// <summary>
        /// While true, RunToObject waits frame by frame without moving. SetPause and the fern check
        /// set it, and CheckObstacleRemoved clears it.
        /// </summary>
        protected bool isRunPaused;
        /// <summary>
        /// While set, RunToObject replays the run animation on every frame. It is reset only when a
        /// run reaches its end.
        /// </summary>
        protected bool isRunContinued;

        #endregion

        #region Paths

        protected virtual PathInfo GetPathToObject(BaseObject obj)
        {
            return GetPathToPoint(obj.ObjectPathPoint);
        }

        /// <summary>
        /// The route starts at the object's current graph point, which is removed and replaced by a
        /// point at the object's real x and y. That point takes the z of the next point and gets
        /// PointID -1, so RunToObject never stores it as ObjectPathPoint. The route must still hold
        /// a point after the removal, or pathInfo[0] fails.
        /// </summary>
        protected virtual PathInfo GetPathToPoint(PathPoint point)
        {
            PathInfo pathInfo = wqLocalSingletonBehaviour<PathGraph>.I.CalculatePath(ObjectPathPoint, point, false);
            pathInfo.RemoveAt(0);

            PathPoint startPoint = new PathPoint();
            startPoint.PointID = -1;
            var from = transform.position;
            from.z = pathInfo[0].PointPosition.z;
            startPoint.PointPosition = from;

            pathInfo.Insert(0, startPoint);

            return pathInfo;
        }

        #endregion

        #region RunAnimation

        /// <summary>
        /// Only one run coroutine is active at a time; its callback is lost if it is stopped here.
        /// </summary>
        protected void StartRunToObject(System.Action callback, PathInfo path, BaseObject obj = null)
        {
            if (curRunCoroutine != null)
            {
                StopCoroutine( curRunCoroutine);
            }

            curRunCoroutine = RunToObject(callback, path, obj);
            StartCoroutine(curRunCoroutine);
        }

        /// <summary>
        /// The path needs at least two points, because index 1 is read before the loop. The loop
        /// moves toward path[0], and once that point is passed it takes the next one, until the
        /// list is empty and the object snaps to the last point.
        /// </summary>
        protected IEnumerator RunToObject(System.Action callback, PathInfo path, BaseObject obj)
        {
            Vector3 direction = Vector3.zero;
            Vector3 endPos = Vector3.zero;
            Vector3 nextPos = Vector3.zero;
            bool isNextPnt = true;

            PlayAnimation(ActionType.Act_None);


            // Works on a copy, so the RemoveAt calls below leave the caller's PathInfo intact.
            path = new PathInfo(path);

            endPos = path[path.Count - 1].PointPosition + WorkersLayer;

            float curDistance = Vector3.Distance(transform.position,
                path[1].PointPosition + WorkersLayer),
                distanceFromFirstPoint = Vector3.Distance(path[0].PointPosition + WorkersLayer,
                path[1].PointPosition + WorkersLayer);

            // The first point only updates ObjectPathPoint when it is a real graph point and not
            // the synthetic start.
            if (path[0].PointID != -1)
                ObjectPathPoint = path[0];
            path.RemoveAt(0);
            isNextPnt = true;

            // Exact equality rarely holds while moving; the normal exit is the break once the path
            // is used up.
            while (transform.position != endPos)
            {
                // skips 1 frame
                yield return new WaitForEndOfFrame();

                while (isRunPaused)
                {
                    yield return new WaitForEndOfFrame();
                }
                
                // Run is replayed here every frame while the flag stays set, not once.
                if (isRunContinued)
                {
                    PlayAnimation(ActionType.Act_None);
                }

                // A new waypoint is chosen only after the previous one has been passed, as
                // detected by the overshoot checks below.
                if (isNextPnt)
                {
                    isNextPnt = false;

                    if (path.Count > 0)
                    {
                        // This step runs only on the last portal point before leaving the portal
                        // chain. The portal moves the object, and the portal point is dropped so
                        // that the next target is the point after it.
                        if (path.Count > 1 && path[0].IsActivatedPortalPoint && !path[1].IsActivatedPortalPoint)
                        {
                            Portal portal = path[0].PointObjects.FirstOrDefault(x => x.IsPortal) as Portal;
                            if (portal != null)
                            {
                                portal.HandleMoveableObjectEnteredOtherPortal(this);
                                path.RemoveAt(0);
                            }
                        }

                        // Same pattern as the portal: the cableway handles the transfer and its
                        // point is skipped.
                        if (path.Count > 1 && path[0].IsRepairedCablewayPoint && !path[1].IsRepairedCablewayPoint)
                        {
                            Cableway cableway = path[0].PointObjects.FirstOrDefault(x => x.IsCableway) as Cableway;
                            if (cableway != null)
                            {
                                cableway.HandleMoveableObjectEnteredOtherPortal(this);
                                path.RemoveAt(0);
                            }
                        }


                        // A closed fern is opened at once by a Fireman. Any other walker switches
                        // to idle, pauses, and waits on CheckObstacleRemoved until the fern is
                        // open before going on.
                        if (path[0].IsObstaclePoint)
                        {
                            Obstacle fern = path[0].PointObjects.Find(obstacle => obstacle.ObjectType == ObjectType.Obst_Fern01) as Obstacle;

                            if (fern&&!fern.IsOpened)
                            {
                                if (this is Fireman)
                                {
                                    fern.FernOpened();
                                }
                                else
                                {
                                    PlayAnimation(ActionType.Act_None, "idle");
                                    isRunPaused = true;
                                    yield return StartCoroutine(CheckObstacleRemoved(fern));
                                }
                            }
                        }

                        nextPos = path[0].PointPosition + WorkersLayer;
                        direction = nextPos - transform.position;
                        // Assigned when the waypoint is picked, so ObjectPathPoint points to the
                        // node being walked toward and not to the one just left.
                        if (path[0].PointID != -1)
                            ObjectPathPoint = path[0];
                        direction.Normalize();

                        path.RemoveAt(0);

                        // The acos of the dot product with up gives 0 to 180 degrees, and the x
                        // sign makes it signed. For example, (0,1) gives 0, (1,0) gives 90 and
                        // (-1,0) gives -90, applied as a yaw on the model.
                        float angle = Mathf.Acos(Vector3.Dot(direction, Vector3.up))*Mathf.Rad2Deg;

                        if (direction.x < 0)
                            angle *= -1;

                        modelTransfrom.localEulerAngles = new Vector3(0, angle, 0);
                    }
                    else
                    {
                        // Path exhausted: the object snaps exactly onto the final point, then
                        // optionally faces the target object.
                        SetPosition(endPos);
                        if (obj!=null)
                        {
                            LookAt(obj.transform.position);
                        }
                        break;
                    }
                }

                // The step is not clamped, so the object can pass nextPos by part of a frame. The
                // next direction is then computed from that overshot spot.
                SetPosition( transform.position + direction * curRunSpeed * AppTimer.I.gameDTime);

                // A waypoint counts as reached once x or y passes it in the direction of travel.
                // For example, with nextPos.x = 100 and the object moving right, a position of 103
                // triggers the next pick.
                if (direction.x > 0 && transform.position.x > nextPos.x)
                {
                    isNextPnt = true;
                    continue;
                }
                else if (direction.x < 0 && transform.position.x < nextPos.x)
                {
                    isNextPnt = true;
                    continue;
                }
                else if (direction.y > 0 && transform.position.y > nextPos.y)
                {
                    isNextPnt = true;
                    continue;
                }
                else if (direction.y < 0 && transform.position.y < nextPos.y)
                {
                    isNextPnt = true;
                    continue;
                }
                else if (Mathf.Approximately(direction.x, 0)
                    && Mathf.Approximately(direction.y, 0))
                {
                    isNextPnt = true;
                    continue;
                }
            }
            // The callback runs before ObjectPathPoint is set to the target's point.
            if (callback != null)
            {
                callback();
            }

            if (obj != null && obj.ObjectPathPoint.PointID != -1)
                ObjectPathPoint = obj.ObjectPathPoint;

            isRunContinued = false;
        }

        /// <summary>
        /// Polls every frame until the fern reports open, then resumes the run and restarts the Run
        /// clip.
        /// </summary>
        private IEnumerator CheckObstacleRemoved(Obstacle targetObstacle)
        {
            while ( !targetObstacle.IsOpened )
            {
                yield return null;
            }
            
            isRunPaused = false;
            PlayAnimation(ActionType.Act_None);
        }

        /// <summary>
        /// Projects pos onto the walkers' z before computing the direction, so that only x and y
        /// decide the facing. It uses the same signed-angle formula as RunToObject.
        /// </summary>
        protected void LookAt(Vector3 pos)
        {
            Vector3 direction = pos;
            direction.z = WorkersLayer.z;
            direction -= transform.position;
            direction.Normalize();

            float angle = Mathf.Acos(Vector3.Dot(direction, Vector3.up))*Mathf.Rad2Deg;

            if (direction.x < 0)
                angle *= -1;

            modelTransfrom.localEulerAngles = new Vector3(0, angle, 0);
        }

        protected virtual void SetPosition(Vector3 pos)
        {
            transform.position = pos;
        }

        #endregion

        #region Animations

        /// <summary>
        /// Order matters: related objects are reset first, then the clip name is resolved, which
        /// may enable objects. Speed is set before Play, and the sound hook receives the final
        /// name.
        /// </summary>
        protected virtual void PlayAnimation(ActionType action, string animName = null)
        {
            ResetAnimationRelatedObjects();
            
            animName = GetAnimationNameAndEnableObjects(action, animName);

            animator.speed = GetAnimationSpeed(animName);

            animator.Play(animName);
            
            CallSoundAccordingToAnimation(animName);
        }

        protected virtual void CallSoundAccordingToAnimation(string animName)
        {
            
        }

        public float GetAnimationSpeed(string animName)
        {
            // The prefix matches the full path hash of states on the base layer, so this overload
            // agrees with the AnimatorStateInfo one.
            return GetAnimationSpeed(Animator.StringToHash("Base Layer." + animName));
        }

        public float GetAnimationSpeed(AnimatorStateInfo anim)
        {
            return GetAnimationSpeed(anim.fullPathHash);
        }

        /// <summary>
        /// For Units, Run follows the movement boost and idle stays at 1.75, while every other clip
        /// follows the work speed boost. All other types always use 1.75.
        /// </summary>
        public virtual float GetAnimationSpeed(int animNameHash)
        {
            if (this is Unit)
            {
                if (animNameHash == Animator.StringToHash("Base Layer.Run"))
                    return DefaultAnimatorSpeed * wqLocalSingletonBehaviour<BoostsManager>.I.MovementSpeedCoeff;
                else if (animNameHash == Animator.StringToHash("Base Layer.idle"))
                    return DefaultAnimatorSpeed;
                return DefaultAnimatorSpeed * wqLocalSingletonBehaviour<BoostsManager>.I.WorkSpeedCoeff;
            }

            return DefaultAnimatorSpeed;
        }

        protected virtual void ResetAnimationRelatedObjects()
        {
            
        }

        /// <summary>
        /// With no explicit name, every action maps to Run, so PlayAnimation(Act_None) starts the
        /// run clip.
        /// </summary>
        protected virtual string GetAnimationNameAndEnableObjects( ActionType action, string animName = null)
        {
            if (!string.IsNullOrEmpty(animName))
                return animName;

            return "Run";
        }

        #endregion

        #region Mono

        protected virtual void Start()
        {
            isRunPaused = false;
        }

        #endregion
        
        /// <summary>
        /// Hides or shows the model together with its separate shadow object.
        /// </summary>
        public void SetVisibleCharacterModel(bool visible)
        {
            modelTransfrom.gameObject.SetActive(visible);
            modelShadow.SetActive(visible);
        }

        public void SetPause(bool paused)
        {
            isRunPaused = paused;
        }

        /// <summary>
        /// Only takes effect while RunToObject is active; the flag stays set until the run
        /// finishes.
        /// </summary>
        public void ContinueRunAnimation()
        {
            isRunContinued = true;
        }
    }
}
