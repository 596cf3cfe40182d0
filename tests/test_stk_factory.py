"""The page's jobs over HTTP, on the site that `make test` starts."""
import re
import uuid

import requests


class Browser:
    def __init__(self, user="admin"):
        self.session = requests.Session()
        self.response = self.session.post("http://127.0.0.1:8080/MainPage.aspx?Sel=STK_factory", {"LoginUserId": user})
        self.html = self.response.content.decode()

    def postback(self, target, argument="", **values):
        fields = dict(re.findall(r'<input type="hidden" name="(\w+)" id="\w+" value="([^"]*)"', self.html))
        fields.update(__EVENTTARGET=target, __EVENTARGUMENT=argument, **values)
        self.html = self.session.post(self.response.url, fields).content.decode()
        return self.html

    def grid(self, argument, **values):
        return self.postback("ASPxGridView1", argument, **{"ASPxGridView1$" + k: v for k, v in values.items()})

    def add_unit(self, name, idno=""):
        self.grid("N")
        return self.grid("U", UNIT_NAME=name, tbADDRESS1="10048", tbADDRESS2="重慶南路1段122號", IDNO=idno)


def new_name():
    return uuid.uuid4().hex[:8]


def test_open_page():
    assert "【廠商單位資料維護】" in Browser().html
    assert Browser("guest").response.url.endswith("/MainPage.aspx?Sel=STK_factory")


def test_add_unit_and_list_it():
    Browser().add_unit(name := new_name(), idno="22099131")
    row = r"<tr onmouseover=[^>]*>\s*<td>%s</td><td>10048,重慶南路1段122號</td><td>22099131</td>" % name
    assert re.search(row, Browser().html)


def test_add_unit_validation():
    browser = Browser()
    browser.add_unit(name := new_name())
    html = browser.add_unit("")
    assert "單位名稱不可空白" in html and "新增錯誤()" in html
    html = browser.grid("U", UNIT_NAME=name, tbADDRESS1="", tbADDRESS2="館前路1號", IDNO="12345678")
    assert "單位名稱已存在" in html and "公司統一編號是不正確" in html and "新增錯誤(請輸入郵遞區號)" in html
    assert "不正確" in browser.add_unit(new_name(), idno="22099130")
    assert "不正確" not in browser.add_unit(new_name(), idno="12345675")  # 7th digit 7: sum 39, plus 1


def test_edit_unit():
    browser = Browser()
    html = browser.add_unit(name := new_name())
    html = browser.grid("E" + re.search(r"<td>%s</td>.*?'E([^']+)'" % name, html, re.S)[1])
    assert re.search(r'value="%s" readonly[^>]*background-color:LightGr' % name, html)
    assert 'value="10048"' in html and 'value="重慶南路1段122號"' in html
    html = browser.grid("U", UNIT_NAME=name, tbADDRESS1="", tbADDRESS2="興寧街8號")
    assert "已存在" not in html and "修改錯誤(請輸入郵遞區號)" in html
    html = browser.grid("U", UNIT_NAME=name, tbADDRESS1="10860", tbADDRESS2="興寧街8號")
    assert "<td>%s</td><td>10860,興寧街8號</td>" % name in html


def test_zip_lookup():
    browser = Browser()
    html = browser.postback("cbCITY", cbCITY="臺北市")
    assert '"萬華區"' in html and '"和平區"' not in html
    html = browser.postback("cbAREA", cbCITY="臺北市", cbAREA="中正區")
    assert '"館前路"' in html and '"隆昌街"' not in html
    html = browser.postback("btnZIP32", cbCITY="臺北市", cbAREA="中正區", cbROAD="重慶南路1段", btnZIP32="查詢")
    assert re.findall(r"<td>(\d{5})</td>", html) == ["10045", "10048"]
