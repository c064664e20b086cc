using System.Collections.Generic;
using System;
using UnityEngine;

namespace Consts
{
	/// <summary>
	/// 기록(리플레이)용 하나의 차량.
	/// </summary>
	public class RecordCar
	{
		/// <summary>
		/// 기록의 총 길이 (60프레임 기반)
		/// </summary>
		public int length = 0;

		/// <summary>
		/// 성능 결과 차량 인덱스
		/// </summary>
		public int carIndex = -1;

		/// <summary>
		/// 임무 클리어 프레임
		/// </summary>
		public int gameClearFrame = -1;

		/// <summary>
		/// 게임오버 판정된 프레임
		/// </summary>
		public int gameOverFrame = -1;

		/// <summary>
		/// 위치 정보
		/// </summary>
		public List<Vector3> listPosition = new List<Vector3>();

		/// <summary>
		/// 회전값 정보
		/// </summary>
		public List<Vector3> listEulerAngles = new List<Vector3>();

		/// <summary>
		/// 프레임 기반의 데이터를 셋팅함.
		/// </summary>
		public void SetData(Vector3 pPosition, Vector3 pEularAngle, int frame = 0)
		{
			// Wraps a single frame as one-element lists so both overloads share the same overwrite
			// and gap-fill rules.
			List<Vector3> positions = new List<Vector3>()
			{
					pPosition
			};

			List<Vector3> eulerAngles = new List<Vector3>()
			{
					pEularAngle
			};

			SetData(positions, eulerAngles, frame);
		}

		/// <summary>
		/// 프레임 기반의 데이터를 셋팅함
		/// </summary>
		/// <param name="pListPosition"></param>
		/// <param name="pListEulerAngle"></param>
		/// <param name="frame"></param>
		public void SetData(List<Vector3> pListPosition, List<Vector3> pListEulerAngle, int frame = 0)
		{
			// list 위치 정보
			for (int i = 0; i < pListPosition.Count; i++)
			{
				int index = frame + i;

				// Frames already recorded are overwritten in place, so calling again with an
				// earlier frame replaces data rather than inserting it.
				if (index < listPosition.Count)
				{
					// 덮어씌우기로 포지션을 변경
					listPosition[index] = pListPosition[i];
				}
				else
				{
					// 이전 포지션과 보간하여 빈 프레임을 채움
					int preIndex = listPosition.Count - 1;
					// preIndex stays fixed at the last recorded frame, so every gap frame
					// interpolates from that frame to the new value.
					while (index > listPosition.Count)
					{
						// With an empty list, every frame before the first sample copies that
						// sample instead of easing in from a zero vector.
						if (preIndex == -1)
						{
							// 0벡터로 넣을시 위치의 끊김 현상이 있어서
							// 여기서 체크하여 첫 데이터는 그것으로 사용
							listPosition.Add(pListPosition[i]);
						}
						else
						{
							// Example: last frame 2, new sample at 5, so frame 3 gets t=1/3 and
							// frame 4 gets t=2/3.
							listPosition.Add(Vector3.Lerp(listPosition[preIndex], pListPosition[i], (float)(listPosition.Count - preIndex) / (float)(index - preIndex)));
						}
					}

					listPosition.Add(pListPosition[i]);
				}
			}

			// list 회전값 정보
			for (int i = 0; i < pListEulerAngle.Count; i++)
			{
				int index = frame + i;

				if (index < listEulerAngles.Count)
				{
					// 덮어씌우기로 회전값을 변경
					listEulerAngles[index] = pListEulerAngle[i];
				}
				else
				{
					// 이전 회전값과 보간하여 빈 프레임을 채움
					int preIndex = listEulerAngles.Count - 1;
					// Same gap fill as positions; angles are lerped per component, not as
					// rotations.
					while (index > listEulerAngles.Count)
					{
						if (preIndex == -1)
						{
							listEulerAngles.Add(pListEulerAngle[i]);
						}
						else
						{
							listEulerAngles.Add(Vector3.Lerp(listEulerAngles[preIndex], pListEulerAngle[i], (float)(listEulerAngles.Count - preIndex) / (float)(index - preIndex)));
						}
					}

					listEulerAngles.Add(pListEulerAngle[i]);
				}
			}
		}
	}
}
