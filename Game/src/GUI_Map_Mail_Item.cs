/*
 * One recycled row of the mail list. The frame calls Reposition every frame with the scroll
 * offset. From that offset the row works out how many pages of eight it has wrapped past and picks
 * mail page * 8 + index from Information. It then moves itself there and calls Show, or hides when
 * no mail is left. Show rebuilds the buttons, icon and text only when the mail number changes, and
 * Receive and Link act on the mail last shown.
 */
using UnityEngine;
using System;
using Raldevex;

public class GUI_Map_Mail_Item : MonoBehaviour 
{
	public const int page_item_count = 8;
	/// <summary>
	/// 8 * 150 = 1200: the distance a row jumps each time it wraps to the next page.
	/// </summary>
	public const float page_height = 8f * item_height; // 1뷰에 최대 8개 보인다
	public const float page_height_min = 660f;
	public const float top_item_height = 260f; // 맨위에 보여지는 아이템 높이
	public const float item_height = 150f;

	public int index;
	public GameObject root;
	public UIButton[] buttons;
	public UILabel[] button_text;
	public UILabel desc;
	public UISprite icon;

	/// <summary>
	/// Number of the mail shown now; Show skips the rebuild when the incoming mail has the same
	/// number.
	/// </summary>
	int m_mail_no;
	InfoMail_Recv m_mail;

	void OnEnable()
	{
		Util.UpdateFonts(this);

		button_text[0].text = Util.GetString(E_MESSAGE.UI_MAIL_RECEIVE_ONE);
		button_text[1].text = Util.GetString(E_MESSAGE.UI_COMMON_LINK);
		button_text[2].text = Util.GetString(E_MESSAGE.UI_COMMON_DELETE);
	}

	public void Link()
	{
		if (Information.common_ui_count > 0)
			return;

		// Only type 7 has a link. The user's uidx is put into JSON, encrypted with Util.enc and
		// opened in an in-app web view; other types do nothing.
		switch (m_mail.type_id)
		{
			case 7:
			{
				const string format = "{{\"uidx\":\"{0}\", \"time\":\"{1}\"}}";
				string json_text = string.Format(format, Information.Instance.save_info.uidx, Time.deltaTime);
				string enc_text = Util.enc(json_text);

				const string webview_format = "http://event.example/event/event9.php?enc={0}";
				string webview_input_url = string.Format(webview_format, enc_text);
				MobileManager.Instance.webview_show(webview_input_url);
			}
			break;
		}
	}

	public void Receive()
	{
		if (Information.common_ui_count > 0)
			return;

		SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

		switch (m_mail.type_id)
		{
			case 7:
			{
				// For type 7 the handler asks for deletion instead, passing the mail number to the
				// confirmation.
				GUI_Common_Confirm confirm = Root.Instance.ShowConfirm(E_MESSAGE.UI_MAIL_DELETE_ASK);
				confirm.SetParam(m_mail_no);
			}
			break;

			default:
			{
				// Only an energy bar that is exactly full blocks a banana mail; otherwise the
				// request goes to the server with this mail's number.
				if (m_mail.item_id == E_ITEM.BANANA && Information.Instance.banana_value == Config.max_energy)
				{
					Root.Instance.ShowMessageBox(E_MESSAGE.UI_MAIL_PRIZE_BANANA_FULL);
				}
				else
				{
					WebManager.Instance.Request_Mail_Receive(m_mail_no);
				}
			}
			break;
		}
	}

	public void Show(InfoMail_Recv _data)
	{
		root.SetActive(true);
		if (m_mail_no != _data.no)
		{
			m_mail_no = _data.no;
			m_mail = _data;
			// icon
			switch (_data.type_id)
			{
				case 7:
				{
					buttons[0].gameObject.SetActive(false);
					buttons[1].gameObject.SetActive(true);
					buttons[2].gameObject.SetActive(true);

					icon.spriteName = "roll_book_stamp_001";
					UISpriteData sprite_data = icon.GetAtlasSprite();
					if (sprite_data != null)
					{
						icon.height = (int)(sprite_data.width * 0.9f);
						icon.width = (int)(sprite_data.height * 0.9f);
					}
				}
				break;

				default:
				{
					buttons[0].gameObject.SetActive(true);
					buttons[1].gameObject.SetActive(false);
					buttons[2].gameObject.SetActive(false);

					icon.spriteName = Util.GetSpriteName_Town(_data.item_id);
					UISpriteData sprite_data = icon.GetAtlasSprite();
					if (sprite_data != null)
					{
						// Wide or near-square sprites (width at least height - 4) get their width
						// clamped to 60-70 and their height scaled with integer math, so 100x80
						// becomes 70x56. Taller sprites get a height of at least 64 with the width
						// scaled, so 20x40 becomes 32x64.
						if (sprite_data.width >= sprite_data.height - 4)
						{
							icon.width = Mathf.Min(70, Mathf.Max(sprite_data.width, 60));
							icon.height = icon.width * sprite_data.height / sprite_data.width;
						}
						else
						{
							icon.height = Mathf.Max(sprite_data.height, 64);
							icon.width = icon.height * sprite_data.width / sprite_data.height;
						}
					}
				}
				break;
			}

			// desc
			switch (_data.item_id)
			{
				case E_ITEM.BANANA:
				{
					// The banana text names the sender when that user is known. Type 0 with an
					// unknown sender shows an unknown name, and other types use the event wording
					// with item and count.
					DocUserData user = Information.Instance.User_Get(_data.sender_id);
					if (user != null)
					{
						desc.text = Util.GetString(E_MESSAGE.UI_MAIL_ARRIVE_BANANA_N, user.nickname);
					}
					else if (_data.type_id == 0)
					{
						desc.text = Util.GetString(E_MESSAGE.UI_MAIL_ARRIVE_BANANA_N, Util.GetString(E_MESSAGE.UI_COMMON_UNKNOWN));
					}
					else
					{
						desc.text = Util.GetString(E_MESSAGE.UI_MAIL_ARRIVE_ITEM_N_N_N, Util.GetEventName(m_mail.type_id, m_mail.event_name), Util.GetString(_data.item_id), _data.count);
					}
				}
				break;

				case E_ITEM.COIN:
				{
					desc.text = Util.GetString(E_MESSAGE.UI_MAIL_ARRIVE_COIN_N_N, Util.GetEventName(m_mail.type_id, m_mail.event_name), _data.coin);
				}
				break;

				default:
				{
					switch (_data.type_id)
					{
						case 7:
						{
							desc.text = Util.GetString(E_MESSAGE.UI_MAIL_ARRIVE_GIFT_N, Util.GetEventName(m_mail.type_id, m_mail.event_name));
						}
						break;

						default:
						{
							desc.text = Util.GetString(E_MESSAGE.UI_MAIL_ARRIVE_ITEM_N_N_N, Util.GetEventName(m_mail.type_id, m_mail.event_name), Util.GetString(_data.item_id), _data.count);
						}
						break;
					}
				}
				break;
			}
		}
	}

	public void Hide()
	{
		root.SetActive(false);
	}

	public void Reposition(float _delta)
	{
		// Example for index 2: an offset of 0 gives delta 300 - 0 - 260 = 40, so page 0, mail 2, y
		// = -40. An offset of 1000 gives -960, below -410, so page 1 adds 1200 to make 240. That
		// places mail 10 at y = -1240, which sits at -240 once the 1000 scroll is added.
		float delta = item_height * index - _delta - top_item_height;

		int page = 0;
		// The loop ends because each page adds a positive 1200. A row whose on-panel y would pass
		// 410 moves down one page.
		while (delta < -410f)
		{
			page++;
			delta = item_height * index - _delta + page * page_height - top_item_height;
		}

		// invalid
		if (0 > page)
		{
			Hide();
			return;
		}

		int total_index = page_item_count * page + index;
		if (total_index < Information.Instance.mail_recv.Count)
		{
			InfoMail_Recv mail = Information.Instance.mail_recv[total_index];
			Show(mail);
			transform.localPosition = new Vector3(0f, top_item_height - index * item_height - page * page_height, 0f);
		}
		else
		{
			Hide();
		}
	}
}
